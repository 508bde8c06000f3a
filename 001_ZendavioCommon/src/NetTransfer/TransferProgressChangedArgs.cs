/*
 * Progress snapshot for transfer events: transferred and total units plus a whole-number
 * percentage, either given directly or derived from the units.
 */
using System;

namespace Zendavio.Common.NetTransfer
{
    public class TransferProgressChangedArgs : EventArgs
    {
        long transferedUnits;
        long totalUnits;
        int percentage;

        public TransferProgressChangedArgs()
        {

        }
        public TransferProgressChangedArgs(int aPercentage)
        {
            percentage = aPercentage;
        }
        public TransferProgressChangedArgs(long aTransferedUnits, long aTotalUnits)
        {
            transferedUnits = aTransferedUnits;
            totalUnits = aTotalUnits;
            // Truncates toward zero: 1 of 3 units gives 33, and 512 of 2048 gives 25. A total of
            // zero or less yields 0 instead of dividing.
            percentage = totalUnits > 0 ? (int)((float)this.transferedUnits / (float)this.totalUnits * 100.0f) : 0;
        }


        public long TransferedUnits
        {
            get
            {
                return transferedUnits;
            }
        }

        public long TotalUnits
        {
            get
            {
                return totalUnits;
            }
        }

        public int Percentage
        {
            get
            {
                return percentage;
            }
        }

    }
}
