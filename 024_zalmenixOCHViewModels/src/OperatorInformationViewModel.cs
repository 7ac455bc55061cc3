/*
 * Loads the operator list from the operator information service on a background task and exposes a
 * searchable view of it for binding. The constructor keeps the full result in _allOperators and
 * publishes through Operators only the operators whose Closed value is null. SetSearch rebuilds
 * Operators from _allOperators, so it relies on that load having finished. A blank term shows
 * every operator, closed ones included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Architecture.Contracts;
using BackendService.OCH.Contracts.Contracts.OperatorInformation;
using BackendService.OCH.Contracts.DTO;
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.WCF.DataService.Contracts;
using GalaSoft.MvvmLight.Command;
using Translation.Services.Client;
using Architecture.Core.MVVM;

namespace zalmenix.OCH.ViewModels
{
    //=====================================================================
    public class OperatorInformationViewModel : Architecture.Core.MVVM.ViewModelBase
    {

        private IWCFServiceFactory _serviceFactory;

        private global::TORNELIX.Contracts.DTO.OperatorInformation.OperatorDTO _operator;
        

        /// <summary>
        /// Full, unfiltered result of the service call; every search starts from it, so filtering
        /// never narrows it.
        /// </summary>
        private IEnumerable<global::TORNELIX.Contracts.DTO.OperatorInformation.OperatorDTO> _allOperators;
        private IEnumerable<global::TORNELIX.Contracts.DTO.OperatorInformation.OperatorDTO> _operators;
        public global::TORNELIX.Contracts.DTO.OperatorInformation.OperatorDTO Operator 
        { 
            get 
            { 
                return _operator; 
            } 
            set 
            { 
                _operator = value;
                RaisePropertyChanged(nameof(Operator));               
            } 
        }

        public IEnumerable<global::TORNELIX.Contracts.DTO.OperatorInformation.OperatorDTO> Operators {
            get {
                return _operators;
            }
            private set {
                _operators = value;
                RaisePropertyChanged(nameof(Operators));
            }
        }



        public override void SetSearch(string searchTerm) {
            // The term is trimmed and lowercased once so it can be matched against lowercased
            // names, while ID is compared as its digits and CPS as stored, with no case change.
            var trimmedValue = searchTerm.Trim().ToLower();
            if (string.IsNullOrWhiteSpace(trimmedValue)) {
                Operators = _allOperators;
            }
            else {
                // Matching is by substring, so the term "12" keeps an operator with ID 3120 as
                // well as one with ID 12; the result is a deferred query, evaluated each time the
                // view enumerates Operators.
                Operators = _allOperators.Where(o => o.Name.ToLower().Contains(trimmedValue) || o.ID.ToString().Contains(trimmedValue) || o.CPS.Contains(trimmedValue));
            }                
        }

        //--------------------------------------------------------------
        /// <summary>
        ///  Constructor for design time support
        /// </summary>
        /// 
        //--------------------------------------------------------------
        [Obsolete("For Design time use only")]
        public OperatorInformationViewModel()
        {
        }

        public OperatorInformationViewModel(ICommonInfo commonInfo, ITranslationClient translator, IWCFServiceFactory serviceFactory)
            : base(commonInfo, translator)
        {
            _serviceFactory = serviceFactory;

            // Query data
            Task.Run(
                () => {
                    using (var client = _serviceFactory.CreateWCFService<IOperatorInformationService>()) {
                        // OchOperatorUserId must hold a value here, since .Value is read on the
                        // worker thread.
                        _allOperators = client.Instance.GetAllOperators(new OperatorUserDTO(CommonInfo.OchOperatorUserId.Value));
                        // Operators is assigned from the worker task, so its change notification
                        // is raised off the UI thread.
                        Operators = _allOperators.Where(x => x.Closed == null);
                    }
                }
            );
        }

    }
}
