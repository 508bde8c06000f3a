/*
 * Carries the units done and the total units reported by a progress update; both stay zero when
 * the parameterless constructor is used.
 */
using System;

namespace Zendavio.Common.NetTransfer
{
  public class TransferProgressChangedArgs : EventArgs
  {
    private long transferedUnits;
    private long totalUnits;

    public long TransferedUnits
    {
      get { return ( transferedUnits ); }
    }

    public long TotalUnits
    {
      get { return ( totalUnits ); }
    }

    public TransferProgressChangedArgs()
    {
    }

    public TransferProgressChangedArgs( long aTransferedUnits, long aTotalUnits )
    {
      transferedUnits = aTransferedUnits;
      totalUnits = aTotalUnits;
    }
  }
}
