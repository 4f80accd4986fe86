/*
 * Runs queued jobs on pool threads, keeping waiting jobs, failed jobs awaiting a retry and running
 * jobs in three lists guarded by syncRoot. Start queues a dispatcher loop that launches one worker
 * per processingDelay while fewer than maxParalellJobs are out. Each worker takes at most one job,
 * runs the subclass's ProcessJob outside the lock, and then files the job as done, to be retried
 * or failed. Subclasses steer this through virtual hooks, whose exceptions are mostly caught and
 * logged. Pause and Stop end the dispatcher and wait for workers, and Stop also empties the lists.
 * Events fire on pool threads, and GetSettings and ApplySettings save and restore jobs as XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using System.Xml;
using ValsaVik.Common.Logging;
using System.Windows.Forms;

namespace ValsaVik.Common.Helpers
{
    /// <summary>
    /// T must be a reference type implementing IJob; jobs move between lists by List.Remove, which
    /// matches them by T's Equals (by reference unless T overrides it).
    /// </summary>
    public abstract class AbstractJobRunner<T> where T : class, IJob
    {
        /// <summary>
        /// Called under syncRoot after ProcessJob throws, once the job's failed flag,
        /// LastProcessing and ProcessingFailedCount are already updated; set repeatJob true to ask
        /// for a retry (honoured only when retries are enabled) or false to drop the job and raise
        /// JobFailed. If this method throws, the job is dropped.
        /// </summary>
        protected abstract void JobProcessingError(Exception ex, T job, out bool repeatJob);
        /// <summary>
        /// Runs on a worker thread without syncRoot held; returning normally counts as success and
        /// any exception as failure. StopProcessing turns true once Stop or Pause is called, which
        /// long work can check.
        /// </summary>
        protected abstract void ProcessJob(T job);

        public delegate void JobProcessedHandler(T job);

        /// <summary>
        /// The count is pending plus failed-waiting jobs for PendingJobsChanged, running jobs for
        /// ProcessingJobsChanged, and successes since the last Stop for TotalProcessedJobsChanged.
        /// </summary>
        public delegate void JobRunnerChange(int count);
        public event JobRunnerChange PendingJobsChanged;
        public event JobRunnerChange ProcessingJobsChanged;
        public event JobRunnerChange TotalProcessedJobsChanged;
        public event JobProcessedHandler JobProcessed;
        public event JobProcessedHandler JobFailed;
        public event JobProcessedHandler JobAddedForProcessing;

        /// <summary>
        /// Builds a document with a "JobRunner" root holding each job's own settings element:
        /// pending jobs first, then failed ones, then running ones. Running jobs are saved too; on
        /// reload ApplySettings files them as pending or failed by their ProcessingFailed flag.
        /// Errors are logged and rethrown.
        /// </summary>
        public XmlDocument GetSettings()
        {
            try
            {
                lock (syncRoot)
                {
                    var x = new XmlDocument();

                    var root = x.CreateElement("JobRunner");
                    x.AppendChild(root);

                    foreach (var job in pendingJobs)
                    {
                        // ImportNode with deep=true copies the job's element, which belongs to
                        // another document, into this one; appending a node owned by a different
                        // document directly throws.
                        root.AppendChild(x.ImportNode(job.GetSettings(), true));
                    }
                    foreach (var job in pendingFailedJobs)
                    {
                        root.AppendChild(x.ImportNode(job.GetSettings(), true));
                    }
                    foreach (var job in processingJobs)
                    {
                        root.AppendChild(x.ImportNode(job.GetSettings(), true));
                    }

                    return x;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: {0}.GetSettings has failed", jobRunnerName);
                throw;
            }
        }

        /// <summary>
        /// Adds jobs to the existing lists without clearing them first. Unlike AddJob, it skips
        /// CanAddJob, leaves Timestamp as loaded and raises no JobAddedForProcessing. If loading
        /// throws, jobs added so far stay queued and the error is logged and rethrown.
        /// </summary>
        public void ApplySettings(string xml)
        {
            try
            {
                lock (syncRoot)
                {
                    // xmlLoading stays true while the JobAdded hooks run for restored jobs, so
                    // subclasses can tell a restore from a fresh add; the finally block resets it
                    // even when loading fails.
                    xmlLoading = true;

                    var x = new XmlDocument();
                    x.LoadXml(xml);

                    foreach (XmlElement node in x.DocumentElement.ChildNodes)
                    {
                        // A child element named "signature", in any letter case, is not a job and
                        // is skipped.
                        if (string.Equals(node.Name, "signature", StringComparison.InvariantCultureIgnoreCase))
                            continue;

                        // A null from an overridden ResolveJob skips that element.
                        T job = ResolveJob(node);
                        if (job != null)
                        {
                            // A job saved after a failed run returns to the failed list, so it
                            // waits for its retry time instead of running at once.
                            if (job.JobStatus.ProcessingFailed)
                                pendingFailedJobs.Add(job);
                            else
                                pendingJobs.Add(job);

                            JobAddedInternal(job);
                            OnPendingJobsChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: {0}.ApplySettings has failed", jobRunnerName);
                throw;
            }
            finally
            {
                xmlLoading = false;
            }
        }

        /// <summary>
        /// The default creates T with its public parameterless constructor (Activator throws if
        /// there is none) and lets the job read its own element; an override can build other job
        /// types per element or return null to skip one.
        /// </summary>
        public virtual T ResolveJob(XmlElement jobNode)
        {
            var job = Activator.CreateInstance<T>();
            job.ApplySettings(jobNode);
            return job;
        }


        /// <param name="jobRunnerName">the job runner name used for debugging / logging purposes</param>
        /// <param name="maxParalellJobs">the maximum amount of parallel running jobs. Every job is running in its own thread.</param>
        /// <param name="processingDelay">prevents the callee from simultaniously starting to process the next job. The given value in milliseconds represents a sleep.</param>
        /// <param name="pendingDelay">when the maximal amount of jobs is run the callee is allowed to sleep as long as the value given in milliseconds. Performance setting.</param>
        /// <remarks>The internal queue does NOT have a maximum size, so you might need to implement your own queue watchdog, that
        /// checks the amount of pending jobs on a regular basis; and takes other actions, if a certain amount is exceded.</remarks>
        public AbstractJobRunner(string jobRunnerName, int maxParalellJobs, int processingDelay = 1000, int pendingDelay = 1000) :
            this(jobRunnerName, maxParalellJobs, 0, TimeSpan.MaxValue, processingDelay, pendingDelay, true)
        {
        }


        /// <summary>
        /// repeatFailedJobCount above 0 turns retries on, and a failed job is retried only once
        /// repeatFailedJobTime has passed since its last run. The shorter constructor passes 0, so
        /// there failed jobs are never retried. Nothing runs until Start.
        /// </summary>
        public AbstractJobRunner(string jobRunnerName, int maxParalellJobs, int repeatFailedJobCount, TimeSpan repeatFailedJobTime, int processingDelay = 1000, int pendingDelay = 1000, bool removeAfterAllRetries = true)
        {
            this.jobRunnerName = jobRunnerName;
            this.maxParalellJobs = maxParalellJobs;
            this.repeatFailedJob = repeatFailedJobCount > 0;
            this.repeatFailedJobCount = repeatFailedJobCount;
            this.repeatFailedJobTime = repeatFailedJobTime;

            this.processingDelay = processingDelay;
            this.pendingDelay = pendingDelay;

            this.removeAfterAllRetries = removeAfterAllRetries;
        }

        /// <summary>
        /// The public entry always consults CanAddJob; only subclasses can force a job past it.
        /// </summary>
        public void AddJob(T job)
        {
            AddJob(job, false);
        }

        /// <summary>
        /// A refused job is dropped without notice. Nothing checks for duplicates, so adding the
        /// same instance twice queues it twice. Jobs can be added while stopped and wait for Start.
        /// </summary>
        protected void AddJob(T job, bool force = false)
        {          
            lock (syncRoot)
            {
                if (force || CanAddJobInternal(job))
                {
                    pendingJobs.Add(job);
                    // Timestamp is local time, whereas every LastProcessing stamp in this class is
                    // UTC.
                    job.JobStatus.Timestamp = DateTime.Now;
                    
                    JobAddedInternal(job);

                    OnPendingJobsChanged();

                    OnJobAddedForProcessing(job);
                }
            }
        }

        /// <summary>
        /// A throwing CanAddJob is logged and counts as a refusal, so the job is not queued.
        /// </summary>
        private bool CanAddJobInternal(T job)
        {
            try
            {
                return CanAddJob(job);
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.CanAddJob", jobRunnerName);
                return false;
            }
        }

        /// <summary>
        /// A throwing CanProcessJob is logged and counts as "not now", so the job stays where it
        /// is.
        /// </summary>
        private bool CanProcessJobInternal(T job)
        {
            try
            {
                return CanProcessJob(job);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.CanProcessJob", jobRunnerName);
                return false;
            }
        }

        /// <summary>
        /// This and the void wrappers below log an override's exception and swallow it, so queue
        /// bookkeeping and the calling thread carry on.
        /// </summary>
        private void JobAddedInternal(T job)
        {
            try
            {
                JobAdded(job);

            }
            catch(Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.JobAdded", jobRunnerName);
            }
        }

        private void JobRemovedInternal(T job)
        {
            try
            {
                JobRemoved(job);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.JobRemoved", jobRunnerName);
            }
        }

        private void StartingInternal()
        {
            try
            {
                Starting();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.Starting", jobRunnerName);
            }
        }

        private void StartedInternal()
        {
            try
            {
                Started();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.Started", jobRunnerName);
            }
        }

        private void StopppedInternal()
        {
            try
            {
                Stoppped();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.Stoppped", jobRunnerName);
            }
        }

        private void PausedInternal()
        {
            try
            {
                Paused();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.Paused", jobRunnerName);
            }
        }

        private T GetNextJobInternal()
        {
            try
            {
                return GetNextJob();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.GetNextJob", jobRunnerName);
                // default(T) is null because T is a reference type, so a failing GetNextJob here
                // yields no job.
                return default(T);
            }
        }
        #region virtuals & overrides

        protected virtual bool CanAddJob(T job)
        {
            return true;
        }

        /// <summary>
        /// Asked under syncRoot each time a worker is about to take a job; false leaves the job in
        /// its list.
        /// </summary>
        protected virtual bool CanProcessJob(T job)
        {
            return true;
        }

        /// <summary>
        /// Runs under syncRoot, both from AddJob and from ApplySettings.
        /// </summary>
        protected virtual void JobAdded(T job)
        {
        }

        /// <summary>
        /// Runs when a job leaves for good: after success, after a final failure, when dropped at
        /// the retry limit, or from Clear. Stop empties the lists without calling it.
        /// </summary>
        protected virtual void JobRemoved(T job)
        {
        }

        /// <summary>
        /// Starting and Started run under syncRoot inside Start; Started follows the queuing of the
        /// dispatcher, not its first run.
        /// </summary>
        protected virtual void Starting()
        {

        }

        protected virtual void Started()
        {
        }


        /// <summary>
        /// Runs on a pool thread after workers finish and the lists are emptied.
        /// </summary>
        protected virtual void Stoppped()
        {
        }

        /// <summary>
        /// Runs on a pool thread after workers finish; the lists are kept.
        /// </summary>
        protected virtual void Paused()
        {
        }

        /// <summary>
        /// Called by workers under syncRoot; return null when nothing should run. The default
        /// returns the oldest pending job, and since a job refused by CanProcessJob stays first,
        /// the default offers it again on the next call.
        /// </summary>
        protected virtual T GetNextJob()
        {
            return pendingJobs.FirstOrDefault();
        }
        #endregion

        #region members

        /// <summary>
        /// Milliseconds the dispatcher sleeps after launching a worker (processingDelay) and, while
        /// every slot is taken, before checking again (pendingDelay).
        /// </summary>
        protected int processingDelay = 1000;
        protected int pendingDelay = 1000;

        /// <summary>
        /// True from Start until the dispatcher has seen stop and every worker has finished; Stop
        /// and Pause poll it.
        /// </summary>
        public bool IsRunning { get; private set; }

        string jobRunnerName = string.Empty;

        /// <summary>
        /// Also guards tryFailed and the processed count; hooks and events raised while it is held
        /// re-enter it on the same thread, which Monitor permits.
        /// </summary>
        protected object syncRoot = new object();
        protected List<T> pendingJobs = new List<T>();
        protected List<T> pendingFailedJobs = new List<T>();
        protected List<T> processingJobs = new List<T>();
        int totalProcessedJobsCount = 0;
        /// <summary>
        /// stop ends the dispatcher loop and is set by both Stop and Pause; stopRequested marks a
        /// Stop under way so a second Stop only waits. Start resets both.
        /// </summary>
        bool stop = false;
        bool stopRequested = false;
        protected int maxParalellJobs = 1;

        bool repeatFailedJob = false;
        int repeatFailedJobCount = 5;
        TimeSpan repeatFailedJobTime = TimeSpan.FromMinutes(1);

        protected bool xmlLoading = false;

        protected int RepeatFailedJobCount { get { return repeatFailedJobCount; } }
        #endregion

        protected bool StopProcessing
        {
            get { return stop; }
        }

        public void Stop()
        {
            Stop(null);
        }

        public delegate void SimpleCallback();

        /// <summary>
        /// The first call sets both flags and, on a pool thread, waits for IsRunning to fall, then
        /// empties all three lists, resets the processed count, raises the count events, runs
        /// Stoppped and then the callback. A runner never started is emptied at once, since
        /// IsRunning is already false.
        /// </summary>
        public void Stop(SimpleCallback callback)
        {
            if (!stopRequested)
            {
                stopRequested = true;
                stop = true;

                ThreadPool.QueueUserWorkItem(p =>
                {
                    while (this.IsRunning)
                        Thread.Sleep(100);

                    lock (syncRoot)
                    {
                        pendingJobs.Clear();
                        pendingFailedJobs.Clear();
                        processingJobs.Clear();

                        totalProcessedJobsCount = 0;

                        OnPendingJobsChanged();
                        OnProcessingJobsChanged();
                        OnTotalProcessedJobsChanged();
                    }

                    this.StopppedInternal();

                    if (callback != null)
                        callback();
                });
            }
            else if (callback != null)
            {
                ThreadPool.QueueUserWorkItem(p =>
                {
                    while (this.IsRunning)
                        Thread.Sleep(100);

                    if (callback != null)
                        callback();
                });
            }
        }

        /// <summary>
        /// Blocks the caller until Stop has finished, polling every 100 ms and pumping Windows
        /// Forms messages through Application.DoEvents so a UI thread keeps responding; handlers
        /// run during that pumping can re-enter the calling code.
        /// </summary>
        public void StopAndWait()
        {
            bool stopped = false;

            Stop(() =>
            {
                stopped = true;
            });

            while (!stopped)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }

        public void Pause()
        {
            Pause(null);
        }

        /// <summary>
        /// Like Stop but keeps every list and the processed count; running jobs finish, then Paused
        /// and the callback run, and a later Start resumes with the kept jobs. It leaves
        /// stopRequested unset, so a later Stop still empties the lists.
        /// </summary>
        public void Pause(SimpleCallback callback)
        {
            if (!stop)
                stop = true;

            ThreadPool.QueueUserWorkItem(p =>
            {
                while (this.IsRunning)
                    Thread.Sleep(100);

                this.PausedInternal();
                if (callback != null)
                    callback();
            });
        }

        /// <summary>
        /// Blocks with the same 100 ms polling and message pumping as StopAndWait.
        /// </summary>
        public void PauseAndWait()
        {
            bool paused = false;

            Pause(() =>
            {
                paused = true;
            });

            while (!paused)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Drops every pending and failed job; each goes through JobRemoved, as a finished job does.
        /// Jobs being processed finish as usual.
        /// </summary>
        public void Clear()
        {
            List<T> jobs;
            lock (syncRoot)
            {
                // The jobs are copied while the lock is held, and JobRemoved runs for each only
                // after it is released.
                jobs = pendingJobs.Concat(pendingFailedJobs).ToList();
                pendingJobs.Clear();
                pendingFailedJobs.Clear();
            }

            foreach (var job in jobs)
                JobRemovedInternal(job);
            OnPendingJobsChanged();
        }

        /// <summary>
        /// Jobs still running get Reset(true) and keep running; failed jobs get Reset(false) and
        /// move to the end of pendingJobs, so they run without waiting out repeatFailedJobTime. No
        /// count event is raised.
        /// </summary>
        public void ResetFailed()
        {
            lock (syncRoot)
            {
                foreach (var job in processingJobs)
                {
                    job.JobStatus.ProcessingFailed = false;
                    job.JobStatus.ProcessingFailedCount = 0;
                    job.Reset(true);
                }

                foreach (var job in pendingFailedJobs)
                {
                    job.JobStatus.ProcessingFailed = false;
                    job.JobStatus.ProcessingFailedCount = 0;
                    job.Reset(false);
                    pendingJobs.Add(job);
                }

                pendingFailedJobs.Clear();
            }
        }

        /// <summary>
        /// Does nothing while IsRunning is true, which includes a Pause or Stop still draining,
        /// because IsRunning falls only after workers finish.
        /// </summary>
        public void Start()
        {
            lock (syncRoot)
            {
                if (!IsRunning)
                {
                    IsRunning = true;
                    stop = false;
                    stopRequested = false;
                    StartingInternal();

                    ThreadPool.QueueUserWorkItem(p => StartProcessing());
                    StartedInternal();
                }
            }
        }

        /// <summary>
        /// Each worker runs ProcessJobInternal once, so each launch handles at most one job.
        /// Example: maxParalellJobs 2, processingDelay 1000: workers start at 0 s and 1 s; if both
        /// still run at 2 s, the loop sleeps pendingDelay and checks again. A worker that finds no
        /// job ends at once, so an idle runner still launches one every processingDelay.
        /// </summary>
        void StartProcessing()
        {
            // A pool thread keeps the name it was given first: naming it again throws.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = jobRunnerName;

            // The lambdas capture this local, so every worker shares the same counter; increments
            // and decrements go through syncRoot.
            int currentJobs = 0;
            while (!stop)
            {
                if (currentJobs < maxParalellJobs)
                {
                    lock (this.syncRoot)
                    {
                        currentJobs++;
                    }

                    ThreadPool.QueueUserWorkItem(p =>
                    {
                        try
                        {
                            if (Thread.CurrentThread.Name == null)
                                Thread.CurrentThread.Name = jobRunnerName;
                            ProcessJobInternal();
                        }
                        catch(Exception ex)
                        {
                            // Catches what escapes ProcessJobInternal, such as an exception from
                            // GetNextJob, which is called there directly; the finally block frees
                            // the slot either way.
                            Logger.Error(ex, "AbstractJobRunner: Internal error in {0}", jobRunnerName);
                        }
                        finally
                        {
                            lock (this.syncRoot)
                            {
                                currentJobs--;
                            }
                        }
                    });


                    Thread.Sleep(processingDelay);
                }
                else
                {
                    Thread.Sleep(pendingDelay);
                }
            }

            // Waiting for running workers means IsRunning falls only when no job is in progress,
            // which is what Stop and Pause wait for.
            while (currentJobs > 0)
            {
                Thread.Sleep(100);
            }

            IsRunning = false;
        }

        /// <summary>
        /// Shared by all workers and flipped on each call, so with retries on every second worker
        /// looks at the failed list first.
        /// </summary>
        bool tryFailed = false;

        bool removeAfterAllRetries = true;

        /// <summary>
        /// Picks at most one job under syncRoot, runs it with the lock released, then takes the
        /// lock again to file the outcome.
        /// </summary>
        void ProcessJobInternal()
        {
            T job = null;

            lock (syncRoot)
            {
                tryFailed = !tryFailed;

                if (repeatFailedJob && tryFailed)
                {
                    if (removeAfterAllRetries)
                    {
                        // Takes the first failed job whose last run is older than
                        // repeatFailedJobTime; with removeAfterAllRetries false the job must also
                        // have failed fewer than repeatFailedJobCount times, so exhausted jobs
                        // stay in the list and are never picked.
                        job = pendingFailedJobs.FirstOrDefault(j => j.JobStatus.LastProcessing < DateTime.UtcNow - repeatFailedJobTime);
                    } else
                    {
                        job = pendingFailedJobs.FirstOrDefault(j => j.JobStatus.LastProcessing < DateTime.UtcNow - repeatFailedJobTime && j.JobStatus.ProcessingFailedCount < repeatFailedJobCount);
                    }

                    if(job != null)
                    {
                        // Example with repeatFailedJobCount 3 and removal on: counts 1 to 3 pass
                        // and the job runs again; after its fourth failure the count is 4, so the
                        // next pick drops it here with JobRemoved but no JobFailed.
                        if(job.JobStatus.ProcessingFailedCount > repeatFailedJobCount)
                        {
                            if (removeAfterAllRetries)
                            {
                                pendingFailedJobs.Remove(job);
                                JobRemovedInternal(job);
                                OnPendingJobsChanged();
                                job = null;
                            }
                        } else
                        {
                            // A refused failed job stays in the failed list with LastProcessing
                            // unchanged, so it is offered again on the next failed turn.
                            if (CanProcessJobInternal(job))
                                pendingFailedJobs.Remove(job);
                           else job = null;
                                
                        }

                    }
                }

                // Also reached when the failed job was dropped or refused; a pending job refused
                // here gets a fresh LastProcessing and stays in pendingJobs.
                if (job == null)
                {
                    job = GetNextJob();

                    if (job != null && !CanProcessJobInternal(job))
                    {
                        job.JobStatus.LastProcessing = DateTime.UtcNow;
                        job = null;
                    }
                }

                if (job != null)
                {
                    // For a job taken from the failed list, Remove finds nothing in pendingJobs
                    // and changes nothing.
                    pendingJobs.Remove(job);
                    processingJobs.Add(job);

                    OnPendingJobsChanged();
                    OnProcessingJobsChanged();
                }
            }

            if (job != null)
            {
                try
                {
                    // Run with syncRoot released, so other workers, AddJob and the events keep
                    // going meanwhile.
                    ProcessJob(job);
                    job.JobStatus.LastProcessing = DateTime.UtcNow;

                    lock (syncRoot)
                    {
                        processingJobs.Remove(job);
                        JobRemovedInternal(job);

                        OnProcessingJobsChanged();

                        // Counts successes only, and Stop resets it to zero.
                        totalProcessedJobsCount++;
                        OnTotalProcessedJobsChanged();

                        OnJobProcessed(job);
                    }
                }
                catch (Exception ex)
                {
                    // processing of the job failed!

                    lock (syncRoot)
                    {
                        // Failure data is updated before JobProcessingError runs, so the handler
                        // sees the new count.
                        job.JobStatus.ProcessingFailed = true;
                        job.JobStatus.LastProcessing = DateTime.UtcNow;
                        job.JobStatus.ProcessingFailedCount++;

                        bool repeatJob = true;
                        try
                        {
                            if (ex is AggregateException)
                            {
                                // Flatten merges nested AggregateExceptions; the job repeats only
                                // if every call answers true. Example: two inner exceptions
                                // answered true and false give false.
                                AggregateException ae = ((AggregateException)ex).Flatten();
                                for (int i = 0; i < ae.InnerExceptions.Count; i++)
                                {
                                    bool repeatInner;
                                    JobProcessingError(ae.InnerExceptions[i], job, out repeatInner);
                                    repeatJob = repeatJob && repeatInner;
                                }
                            }
                            else
                            {
                                JobProcessingError(ex, job, out repeatJob);
                            }
                        }
                        catch
                        {
                            //Exception during exception handling
                            repeatJob = false;
                        }

                        // A job is retried only if the handler agreed and retries were enabled;
                        // otherwise it leaves with JobRemoved and JobFailed.
                        if (repeatJob && repeatFailedJob)
                        {
                            pendingFailedJobs.Add(job);
                        }
                        else
                        {
                            JobRemovedInternal(job);
                            OnJobFailed(job);
                        }

                        processingJobs.Remove(job);
                        OnPendingJobsChanged();
                        OnProcessingJobsChanged();
                    }
                }
            }
        }

        /// <summary>
        /// The count is read under syncRoot when the change happens and passed as a snapshot;
        /// handlers run on a pool thread, each change queued separately, so handlers for quick
        /// successive changes can run in either order.
        /// </summary>
        private void OnPendingJobsChanged()
        {
            if (PendingJobsChanged != null)
            {
                var count = 0;
                lock (syncRoot)
                {
                    count = pendingJobs.Count + pendingFailedJobs.Count;
                }

                ThreadPool.QueueUserWorkItem(p =>
                {
                    try
                    {
                        PendingJobsChanged(count);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.OnPendingJobsChanged", jobRunnerName);
                    }
                });
            }
        }

        private void OnProcessingJobsChanged()
        {
            if (ProcessingJobsChanged != null)
            {
                var count = 0;
                lock (syncRoot)
                {
                    count = processingJobs.Count;
                }

                ThreadPool.QueueUserWorkItem(p =>
                {
                    try
                    {
                        ProcessingJobsChanged(count);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.OnProcessingJobsChanged", jobRunnerName);
                    }
                });
            }
        }

        /// <summary>
        /// Unlike the other counts, the total is read when the pool item runs, so it may already
        /// include later jobs or a Stop reset.
        /// </summary>
        private void OnTotalProcessedJobsChanged()
        {
            if (TotalProcessedJobsChanged != null)
            {
                ThreadPool.QueueUserWorkItem(p =>
                {
                    try
                    {
                        TotalProcessedJobsChanged(totalProcessedJobsCount);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.OnTotalProcessedJobsChanged", jobRunnerName);
                    }

                });
            }
        }

        /// <summary>
        /// This and the two job events below hand the job to handlers on a pool thread; a handler's
        /// exception is logged and does not reach the runner.
        /// </summary>
        private void OnJobProcessed(T job)
        {
            if (JobProcessed != null)
            {
                ThreadPool.QueueUserWorkItem(p =>
                {
                    try
                    {
                        JobProcessed(job);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.OnJobProcessed", jobRunnerName);
                    }

                });
            }
        }

        private void OnJobFailed(T job)
        {
            if (JobFailed != null)
            {
                ThreadPool.QueueUserWorkItem(p =>
                {
                    try
                    {
                        JobFailed(job);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.OnJobFailed", jobRunnerName);
                    }

                });
            }
        }

        private void OnJobAddedForProcessing(T job)
        {
            if (JobAddedForProcessing != null)
            {
                ThreadPool.QueueUserWorkItem(p =>
                {
                    try
                    {
                        JobAddedForProcessing(job);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "AbstractJobRunner: Caught unhandled exception in {0}.JobAddedForProcessing", jobRunnerName);
                    }
                });
            }
        }

    }


}
