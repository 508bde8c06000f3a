/*
 * Schedules network transfer tasks across jobs, keeping at most maxConcurrentTransfers running.
 * Every job's task collection is hooked so that inserts and removals are mirrored into one flat
 * tasks collection, and only events raised by that flat collection drive scheduling. A task holds
 * a slot in runningTasks from its start until it reports Finished, Waiting or Error or is removed,
 * and each freed slot goes to the waiting task with the highest combined priority. While started
 * is false no task is started.
 */
using System;
using System.Collections.Generic;

namespace Zendavio.Common.NetTransfer
{
    public sealed class NetTransferManager
    {
        // the transfer jobs
        private NetTransferJobCollection jobs;
        
        // the tasks in all jobs
        private NetTransferTaskCollection tasks;

        // the maximum number of concurrent transfers
        private int maxConcurrentTransfers = 1;

        // the currenlty running tasks
        private System.Collections.ObjectModel.Collection<NetTransferTask> runningTasks;

        // started
        private bool started = true;

        /// <summary>
        /// The job collection is hooked before the default job is added, so that job's tasks are
        /// wired like those of later jobs.
        /// </summary>
        public NetTransferManager()
        {
            tasks = new NetTransferTaskCollection();
            tasks.ItemInserted += new EventHandler<ItemInsertedArgs<NetTransferTask>>(OnTaskInserted);
            tasks.ItemRemoved += new EventHandler<ItemRemovedArgs<NetTransferTask>>(OnTaskRemoved);
            jobs = new NetTransferJobCollection();
            jobs.ItemInserted += new EventHandler<ItemInsertedArgs<NetTransferJob>>(OnJobInserted);
            jobs.ItemRemoved += new EventHandler<ItemRemovedArgs<NetTransferJob>>(OnJobRemoved);
            runningTasks = new NetTransferTaskCollection();
            jobs.Add(new NetTransferJob());
        }

        /// <summary>
        /// Returns/sets the maximum number of concurrent data transfers at a time.
        /// </summary>
        public int MaxConcurrentTransfers
        {
            get
            {
                return maxConcurrentTransfers;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns the jobs registered with the NetTransferManager.
        /// </summary>
        public NetTransferJobCollection Jobs
        {
            get
            {
                return jobs;
            }
        }

        /// <summary>
        /// Returns/sets wether the manager is currently started.
        /// </summary>
        public bool Started
        {
            get
            {
                return this.started;
            }
            set
            {
                // Returns early when nothing changes; otherwise Start or Stop updates started.
                if (this.started == value)
                    return;
                if (value)
                    Start();
                else
                    Stop();
            }
        }

        /// <summary>
        /// Returns a pre-defined job with the lowest priority that can be used
        /// for all quick operations.
        /// </summary>
        public NetTransferJob DefaultJob
        {
            get
            {
                // OnJobRemoved refills an empty job collection, so index 0 always exists; after
                // the first job is removed it is whichever job is now first.
                return jobs[0];
            }
        }

        /// <summary>
        /// Start all jobs.
        /// </summary>
        public void Start()
        {
            if (started)
                return;
            started = true;
            // Fills slots one by one, stopping at the first call that finds no waiting task.
            for (int i = 0; i < maxConcurrentTransfers; ++i)
            {
                if (StartNextTask() == false)
                    break;
            }
        }

        /// <summary>
        /// Stop all jobs.
        /// </summary>
        public void Stop()
        {
            // Cleared before stopping the tasks so the Waiting changes they raise do not make
            // TaskStateChanged start others.
            started = false;
            foreach (NetTransferTask task in this.tasks)
            {
                task.Stop();
            }
        }


        #region Events

        // job inserted
        void OnJobInserted(object sender, ItemInsertedArgs<NetTransferJob> e)
        {
            NetTransferJob job = e.Item;
            // Job task events share the flat collection's handlers, which tell the two sources
            // apart by sender.
            job.Tasks.ItemInserted += new EventHandler<ItemInsertedArgs<NetTransferTask>>(OnTaskInserted);
            job.Tasks.ItemRemoved += new EventHandler<ItemRemovedArgs<NetTransferTask>>(OnTaskRemoved);
            foreach (NetTransferTask task in job.Tasks)
            {
                tasks.Add(task);
            }
        }

        // job removed
        void OnJobRemoved(object sender, ItemRemovedArgs<NetTransferJob> e)
        {
            NetTransferJob job = e.Item;
            job.Tasks.ItemInserted -= new EventHandler<ItemInsertedArgs<NetTransferTask>>(this.OnTaskInserted);
            job.Tasks.ItemRemoved -= new EventHandler<ItemRemovedArgs<NetTransferTask>>(this.OnTaskRemoved);
            foreach (NetTransferTask task in job.Tasks)
            {
                tasks.Remove(task);
            }
            // there should always be at least one transfer job.
            if (jobs.Count == 0)
                jobs.Add(new NetTransferJob());
        }


        // task added
        void OnTaskInserted(object sender, ItemInsertedArgs<NetTransferTask> e)
        {
            NetTransferTask task = e.Item;
            // An insert into a job's own list is only copied into the flat collection here;
            // scheduling is left to the insert event whose sender is the flat collection.
            if (sender != this.tasks)
            {
                tasks.Add(task);
                return;
            }
            task.StateChanged += new EventHandler<TaskStateChangedArgs>(TaskStateChanged);
            // Suspended or non-Waiting tasks, and every task while the manager is stopped, wait
            // for a later StartNextTask.
            if (task.Suspended || !this.started || task.State != TransferTaskState.Waiting)
                return;
            if (runningTasks.Count < maxConcurrentTransfers)
            {
                task.Start();
                runningTasks.Add(task);
            }
            else
            {
                // All slots are busy, so a running task is stopped only if its combined priority
                // is strictly lower. The new task is not started here; if the stopped task then
                // reports Waiting, TaskStateChanged frees its slot and StartNextTask picks the
                // best waiting task.
                NetTransferTask low = GetLowestPriorityRunningTask();
                if (low != null && GetCombinedTaskPriority(low) < GetCombinedTaskPriority(task))
                    low.Stop();
            }
        }

        // task removed
        void OnTaskRemoved(object sender, ItemRemovedArgs<NetTransferTask> e)
        {
            NetTransferTask task = e.Item;
            task.StateChanged -= new EventHandler<TaskStateChangedArgs>(TaskStateChanged);
            if (sender != this.tasks)
                tasks.Remove(task);
            else if (this.runningTasks.Remove(task) && this.started)
                this.StartNextTask();
        }


        // job state changed
        void TaskStateChanged(object sender, TaskStateChangedArgs e)
        {
            NetTransferTask task = sender as NetTransferTask;
            // Finished and Waiting, the latter covering Stop and preemption, release the slot;
            // other states leave it held.
            if (e.State == TransferTaskState.Finished ||
                e.State == TransferTaskState.Waiting)
            {
                this.runningTasks.Remove(task);
                if (this.started && this.runningTasks.Count < this.maxConcurrentTransfers)
                {
                    this.StartNextTask();
                }
            }
            else if (e.State == TransferTaskState.Error)
            {
                // Errors are logged, then the slot is released the same way as on finish.
                ApplicationLog.LogException(task.Error);
                this.runningTasks.Remove(task);
                if (this.started && this.runningTasks.Count < this.maxConcurrentTransfers)
                {
                    this.StartNextTask();
                }
            }
        }

        #endregion Events


        #region Functions

        int CompareTasksByPriority(NetTransferTask x, NetTransferTask y)
        {
            int i = (int)x.Priority + (int)(x.Job == null ? TransferJobPriority.Normal : x.Job.Priority) * 10;
            int j = (int)y.Priority + (int)(y.Job == null ? TransferJobPriority.Normal : y.Job.Priority) * 10;
            if (i == j)
                return 0;
            else if (i <= j)
                return -1;
            else
                return 1;
        }

        int GetCombinedTaskPriority(NetTransferTask aTask)
        {
            // Job priority outweighs task priority tenfold: job priority 2 and task priority 1
            // give 21. A task without a job counts as being in a Normal job.
            return (int)aTask.Priority + (int)(aTask.Job == null ? TransferJobPriority.Normal : aTask.Job.Priority) * 10;
        }

        NetTransferTask GetLowestPriorityRunningTask()
        {
            // Returns the first running task with the smallest combined priority, or null when
            // none runs.
            NetTransferTask low = null;
            int cp = int.MaxValue;
            foreach (NetTransferTask task in this.runningTasks)
            {
                int p = GetCombinedTaskPriority(task);
                if (low == null || p < cp)
                {
                    cp = p;
                    low = task;
                }
            }
            return low;
        }

        NetTransferTask GetHighestPriorityStoppedTask()
        {
            NetTransferTask high = null;
            // Only Waiting tasks qualify; the first with the highest combined priority wins, and
            // null means none is waiting. The starting cp is never compared because high starts
            // null.
            int cp = 0;
            foreach (NetTransferTask task in tasks)
            {
                if (task.State == TransferTaskState.Waiting)
                {
                    int p = GetCombinedTaskPriority(task);
                    if (high == null || p > cp)
                    {
                        cp = p;
                        high = task;
                    }
                }
            }
            return high;

        }

        bool StartNextTask()
        {
            // True only when a task was started and added to runningTasks; false when stopped,
            // with no tasks, or with none Waiting.
            if (this.started == false)
                return false;
            if (tasks.Count == 0)
                return false;
            NetTransferTask task = GetHighestPriorityStoppedTask();
            if (task != null)
            {
                task.Start();
                runningTasks.Add(task);
                return true;
            }
            return false;

        }


        #endregion Functions

    }
}
