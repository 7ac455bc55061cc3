using Architecture.Contracts;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using BackendService.WCF.DataService.Contracts;
using Translation.Services.Client;

namespace zalmenix.OCH.ViewModels.Transport
{
    //=====================================================================
    /// <summary>
    /// Base of the number-range editors: holds the selected range and the service factory; each
    /// editor says which kind of range it edits ("P" portability, as NumberRangeDTO.Type), whether
    /// it may insert or delete, and how an update is sent.
    /// </summary>
    public abstract class NumberRangeEditViewModel : Architecture.Core.MVVM.ViewModelBase
    {
        protected readonly IWCFServiceFactory _serviceFactory;

        public abstract string PortingType { get; }

        private NumberRangeDTO _selectedRange;
        public NumberRangeDTO SelectedRange
        {
            get { return _selectedRange; }
            set
            {
                _selectedRange = value;
                RaisePropertyChanged(nameof(SelectedRange));
            }
        }

        protected NumberRangeEditViewModel(ICommonInfo commonInfo, ITranslationClient translator, IWCFServiceFactory serviceFactory)
            : base(commonInfo, translator)
        {
            _serviceFactory = serviceFactory;
        }

        protected abstract bool CanDelete();

        protected abstract bool CanInsert();

        protected abstract void PortingUpdate(RangeUpdateType type);
    }
}
