/*
 * Keeps a list of pending data requests and one current job, the main request handed out by
 * GetNextMainJob. The Add methods build a request with the queue's fixed compression and pass it
 * to AddRequest. AddRequest queues add-channel and add-time requests, and trims or rejects other
 * requests against the running job's range. Callers take a main job with GetNextMainJob, read its
 * handle, and end it with SetRequestFinished or SetRequestAborted, which clear the current job and
 * drop the request from the list. Access to the list and to the current job goes through locks on
 * the list and on the job object.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class ChannelDataRequestQueue
    {
        private ChannelDataRequest _currentJob;
        private List<ChannelDataRequest> _channeldatarequests = new List<ChannelDataRequest>();
        private int _Compression;

        public ChannelDataRequestQueue()
        {
            // Compression passed to every request this queue creates; there is no setter.
            _Compression = 7;
        }

        #region Add To Queue
        /// <summary>
        /// Returns the request when AddRequest queued it and null when AddRequest rejected it.
        /// </summary>
        public ChannelDataRequest AddMainRequest(long From, long To, int Resolution, IEnumerable<long> ChannelIds, int PermanentNumber)
        {
            ChannelDataRequest cdrData = new ChannelDataRequest(ChannelDataRequest.eRequestType.eMainRequest, From, To, Resolution, _Compression, ChannelIds, PermanentNumber);

            if (AddRequest(cdrData))
            {
                return cdrData;
            }

            return null;
        }

        /// <summary>
        /// Add-time requests are always queued, so this returns the new request.
        /// </summary>
        public ChannelDataRequest AddTimeRequest(long From, long To, int Resolution, IEnumerable<long> ChannelIds, int PermanentNumber)
        {
            ChannelDataRequest cdrData = new ChannelDataRequest(ChannelDataRequest.eRequestType.eAddTimeRequest, From, To, Resolution, _Compression, ChannelIds, PermanentNumber);

            if (AddRequest(cdrData))
            {
                return cdrData;
            }

            return null;
        }

        /// <summary>
        /// Add-channel requests are always queued, so this returns the new request.
        /// </summary>
        public ChannelDataRequest AddChannelRequest(long From, long To, int Resolution, long ChannelId, int PermanentNumber)
        {
            ChannelDataRequest cdrData = new ChannelDataRequest(ChannelDataRequest.eRequestType.eAddChannelReqeust, From, To, Resolution, _Compression, ChannelId, PermanentNumber);

            if (AddRequest(cdrData))
            {
                return cdrData;
            }

            return null;
        }

        public ChannelDataRequest AddTimeRequest(long From, long To, int Resolution, long ChannelId, int PermanentNumber)
        {
            ChannelDataRequest cdrData = new ChannelDataRequest(ChannelDataRequest.eRequestType.eAddTimeRequest, From, To, Resolution, _Compression, ChannelId, PermanentNumber);

            if (AddRequest(cdrData))
            {
                return cdrData;
            }

            return null;
        }

        public ChannelDataRequest AddChannelRequest(long From, long To, int Resolution, IEnumerable<long> ChannelIds, int PermanentNumber)
        {
            ChannelDataRequest cdrData = new ChannelDataRequest(ChannelDataRequest.eRequestType.eAddChannelReqeust, From, To, Resolution, _Compression, ChannelIds, PermanentNumber);

            if (AddRequest(cdrData))
            {
                return cdrData;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Drops the current job and every pending request. Locks are taken list first, then job,
        /// the same order used by SetRequestFinished, SetRequestAborted and AddRequest.
        /// </summary>
        public void Clear()
        {
            lock (_channeldatarequests)
            {
                if ( _currentJob != null)
                {
                    lock (_currentJob)
                    {
                        _currentJob = null;
                    }
                }
                _channeldatarequests.Clear();
            }
        }

        /// <summary>
        /// True while no main job is current; the field is read without a lock.
        /// </summary>
        public bool ReadyForMainRequest()
        {
            if (_currentJob == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the reference into a local first, so a concurrent Clear or finish that nulls
        /// _currentJob cannot make the lock or the read hit null; returns 0 when no job is current.
        /// </summary>
        public long GetCurrentHandle()
        {
            ChannelDataRequest job = _currentJob;
            if (job == null)
            {
                return 0;
            }

            long handle;

            lock (job)
            {
                handle = job.Handle;
            }

            return handle;
        }

        /// <summary>
        /// Clears the current job only if its handle matches, then removes the first queued request
        /// with that handle; an unknown handle changes nothing. The break is needed because
        /// removing from a list inside foreach would make the next iteration throw.
        /// </summary>
        public void SetRequestFinished(long Handle)
        {
            lock (_channeldatarequests)
            {
                if (_currentJob != null)
                {
                    lock (_currentJob)
                    {
                        if (_currentJob.Handle == Handle)
                        {
                            _currentJob = null;
                        }
                    }
                }
                foreach (ChannelDataRequest ChanneldataRequest in _channeldatarequests)
                {
                    if (ChanneldataRequest.Handle == Handle)
                    {
                        _channeldatarequests.Remove(ChanneldataRequest);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as SetRequestFinished.
        /// </summary>
        public void SetRequestAborted(long Handle)
        {
            lock (_channeldatarequests)
            {
                if (_currentJob != null)
                {
                    lock (_currentJob)
                    {
                        if (_currentJob.Handle == Handle)
                        {
                            _currentJob = null;
                        }
                    }
                }
                foreach (ChannelDataRequest ChanneldataRequest in _channeldatarequests)
                {
                    if (ChanneldataRequest.Handle == Handle)
                    {
                        _channeldatarequests.Remove(ChanneldataRequest);
                        break;
                    }
                }
            }
        }


        #region properties

        /// <summary>
        /// Counts pending requests, including the current job, which stays in the list until it is
        /// finished or aborted.
        /// </summary>
        public int Count
        {
            get { return _channeldatarequests.Count; }
        }

        private ChannelDataRequest CurrentRequest
        {
            get { return _currentJob; }
        }

        public Int32 Compression
        {
            get { return _Compression; }
        }

        #endregion //properties_end

        /// <summary>
        /// Returns the first main request in list order, marks it running and makes it the current
        /// job without removing it from the list, so a second call before it finishes returns the
        /// same request. Returns null when no main request is queued.
        /// </summary>
        public ChannelDataRequest GetNextMainJob() //return the next mandatory job form the client
        {
            lock (_channeldatarequests)
            {
                if (_channeldatarequests.Count > 0)
                {
                    foreach (ChannelDataRequest cdrData in _channeldatarequests)
                    {
                        if (cdrData.Type == ChannelDataRequest.eRequestType.eMainRequest)
                        {
                            _currentJob = cdrData;
                            _currentJob.CurrentlyRunning = true;
                            return _currentJob;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Decides whether a request is queued and returns false for null. Add-channel and add-time
        /// requests are always queued. Other types are queued when no job is running; otherwise
        /// they are dropped if the job's range contains them. If they overlap one side of the job,
        /// they are trimmed at that side and queued only if the trimmed range is still non-empty.
        /// </summary>
        private bool AddRequest(ChannelDataRequest crdata)
        {
            lock (_channeldatarequests)
            {
                bool add = false;

                if (crdata != null)
                {
                    if (crdata.Type == ChannelDataRequest.eRequestType.eAddChannelReqeust)
                    {
                        add = true;
                    }
                    else if (crdata.Type == ChannelDataRequest.eRequestType.eAddTimeRequest)
                    {
                        add = true;
                    }

                    if (!add) //if !add but mandatory => check if already running
                    {
                        if (_currentJob == null) //currentjob not running set request into queue
                        {
                            add = true;
                        }
                        else //currentjob running
                        {
                            lock (_currentJob)
                            {
                                if (_currentJob != null)//check if request is not maybe done
                                {
                                    // Clearing the list here also drops queued add-requests, so
                                    // the new request is left as the only entry.
                                    if (_currentJob.From == 0 && _currentJob.To == 0) //stop event but request not nulled yet
                                    {
                                        _channeldatarequests.Clear();
                                        _currentJob = null;
                                        add = true;

                                    }
                                    else if (_currentJob.Contains(crdata))
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        // The request starts inside the job, so its start moves to
                                        // the job's end; e.g. job [100,200] and request [150,300]
                                        // give [200,300], which is queued.
                                        if (crdata.IntersectLeft(_currentJob)) // check if intersects on our current job
                                        {
                                            crdata.From = _currentJob.To;

                                            if (crdata.From < crdata.To)
                                            {
                                                _channeldatarequests.Add(crdata); // always add in left queue history 
                                                return true;
                                            }
                                            return false;
                                        }
                                        else if (crdata.IntersectRight(_currentJob))
                                        {

                                            // The request ends inside the job, so its end moves to
                                            // the job's start; e.g. request [50,150] against job
                                            // [100,200] becomes [50,100].
                                            crdata.To = _currentJob.From;

                                            if (crdata.From < crdata.To)
                                            {
                                                _channeldatarequests.Add(crdata); // always add in left queue history 
                                                return true;
                                            }
                                            return false;
                                        }
                                    }
                                }
                                // Also reached when the request does not overlap the job or covers
                                // the whole job; it is then queued unchanged.
                                add = true;
                            }
                        }
                    }

                    if (add)
                    {
                        _channeldatarequests.Add(crdata); // always add in left queue 
                    }
                }
                return add;
            }
        }
    }

}
