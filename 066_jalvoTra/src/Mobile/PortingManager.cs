/*
 * Reads porting information from backend WCF services and keeps the answers in the process-wide
 * MemoryCache. The service factory, the credentials and the operator user are each created on
 * first use and then reused for the life of the instance. GetAllServiceOperators returns operator
 * names, cached for one hour. GetMissingNPCompleteOperators first finds the newest porting ID for
 * a number in the local database. It then asks the porting query service which operators have not
 * completed the update and caches that list per number for one minute. Any failure in that path
 * yields an empty list.
 */
using BackendService.OCH.Contracts.Contracts;
using BackendService.OCH.Contracts.Contracts.OperatorInformation;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.OperatorInformation;
using BackendService.WCF.Client;
using BackendService.WCF.DataService.Contracts;
using jalvoTra.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel.Configuration;
using System.ServiceModel.PeerResolvers;

namespace jalvoTra.Mobile
{
    public class PortingManager
    {
        /// <summary>
        /// Used to consume services from the backend.
        /// </summary>
        private IWCFServiceFactory _serviceFactory;

        /// <summary>
        /// Gets a WCF service factory for consuming backend services.
        /// </summary>
        private IWCFServiceFactory ServiceFactory { get
            {
                // Built on first access and reused afterwards. It maps each of the three service
                // contracts to its own net.tcp endpoint on the same host and port.
                if(_serviceFactory == null)
                    _serviceFactory = new WCFServiceFactory(new Dictionary<Type, IWCFConfiguration>
                    {
                        [typeof(IPortingService)] =      new WCFConfiguration("net.tcp://och-backend.example:8523/OCH/PortingService"),
                        [typeof(IPortingQueryService)] = new WCFConfiguration("net.tcp://och-backend.example:8523/OCH/PortingQueryService"),
                        [typeof(IOperatorInformationService)] = new WCFConfiguration("net.tcp://och-backend.example:8523/OCH/OperatorWCFService")
                    });

                return _serviceFactory;
            }
        }

        private IUser _wcfUser;

        private IUser WcfUser { get
            {
                // The credentials are read from Helper only once, so later changes to
                // Helper.Username or Helper.Password do not reach this instance.
                if (_wcfUser == null)
                    _wcfUser = new WCFUser(Helper.Username, Helper.Password);

                return _wcfUser;
            } 
        }

        private OperatorUserDTO _ochOperatorUser;

        /// <summary>
        /// Although this is an instance field, it points at MemoryCache.Default, which is shared
        /// across the process. Keys written here are therefore seen by every PortingManager.
        /// </summary>
        private System.Runtime.Caching.ObjectCache portingStatusCache;

        private OperatorUserDTO OchOperatorUser
        {
            get
            {
                // OchOperatorUserId is nullable. Calling .Value throws InvalidOperationException
                // when it holds no value.
                if (_ochOperatorUser == null)
                    _ochOperatorUser = new OperatorUserDTO(Helper.OchOperatorUserId.Value);

                return _ochOperatorUser;
            }
        }

        /// <summary>
        /// Creates an instance of <see cref="PortingManager"/>.
        /// </summary>
        public PortingManager()
        {
            portingStatusCache = System.Runtime.Caching.MemoryCache.Default;
        }

        /// <summary>
        /// Gets all service operators from the backend.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetAllServiceOperators()
        {
            // The client is opened before the cache check and disposed when the block exits,
            // whichever return path is taken.
            using (var wcfClient = this.ServiceFactory.CreateWCFService<IOperatorInformationService>(WcfUser))
            {

            var operatorServiceCacheName = "OPS";

            // Uses the fixed key "OPS". On a hit, the stored object is cast back to the sequence
            // of names.
            if (portingStatusCache.Contains(operatorServiceCacheName))
                return (IEnumerable<string>)portingStatusCache[operatorServiceCacheName];

            var operatorService = wcfClient.Instance;

            // Select is deferred. The cache therefore holds the projection over the returned
            // operators, and that projection is re-evaluated each time it is enumerated.
            IEnumerable<string> operators = operatorService.GetAllOperators(this.OchOperatorUser).Select(X => X.Name);
            // The entry has an absolute one-hour expiry. ObjectCache.Add does not overwrite a key
            // that already exists.
            portingStatusCache.Add(operatorServiceCacheName, operators, DateTime.Now.AddHours(1));
            return operators;
            }
        }

        /// <summary>
        /// Gets a list of NP Update operators that has not completed the port.
        /// </summary>
        /// <param name="ddi">DDI for query.</param>
        /// <returns></returns>
        public IEnumerable<string> GetMissingNPCompleteOperators(string ddi)
        {
            try
            {
                // The key is specific to each number; for example, ddi "12345" gives
                // "NPUCMO12345".
                string cacheKey = "NPUCMO" + ddi;

                if (portingStatusCache.Contains(cacheKey))
                    return (IEnumerable<string>)portingStatusCache[cacheKey];

                // Takes the newest matching porting line, meaning the highest ID. A line matches
                // when the number equals it exactly or falls within its FromNumber–ToNumber range.
                var qry = "SELECT TOP 1 OCHPortingID \r\n" +
                          "                                   FROM PortingLines \r\n" +
                          "                                  WHERE Number = @ddi\r\n" + 
                          "                                     OR @ddi between FromNumber and ToNumber\r\n" +
                          "                               ORDER BY ID DESC";

                // The row is fetched through MDIMain.GetCachedDataTable under its own key,
                // "OCHPID" plus the number. This is separate from the operator list key above.
                var dt = MDIMain.GetCachedDataTable($"OCHPID{ddi}", qry, "@ddi", ddi);

                if(dt.Rows.Count > 0)
                {

                    // The cast requires OCHPortingID to be a non-null int. If it is DBNull, the
                    // cast throws and the catch below returns an empty list.
                    int portingId = (int)dt.Rows[0][0];

                    using (var waftSvcClient = ServiceFactory.CreateWCFService<IPortingQueryService>(WcfUser))
                    {
                        var service = waftSvcClient.Instance;
                        var result = service.GetMissingUpdateCompleteOperators(OchOperatorUser, portingId);

                        var operators = from x in result select x.Name;

                        // Stored with a one-minute absolute expiry. As above, this is a deferred
                        // query expression.
                        portingStatusCache.Add(cacheKey, operators, DateTime.Now.AddMinutes(1));

                        return operators;
                    }
                }
                // When no porting line is found, an empty list is returned and nothing is cached,
                // so the next call queries again.
                return new List<string>() { };
            }
            catch
            {
                // Every exception, including service failures, ends here. Callers therefore cannot
                // tell "no porting" apart from "lookup failed".
                return new List<string>() { };
            }
        }
    }
}
