/*
 * Number range editor fixed to porting type "P". It inherits its editing from
 * NumberRangeEditViewModel, turns off inserting and deleting, and sends edits of the selected
 * range to the number range service as a portability update.
 */
using Architecture.Contracts;
using Architecture.Core.MVVM;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.WCF.DataService.Contracts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Translation.Services.Client;

namespace zalmenix.OCH.ViewModels.Transport
{
    //=====================================================================
    public class NPChangesViewModel : NumberRangeEditViewModel
    {
        public override string PortingType { get { return "P"; } }


        public NPChangesViewModel(ICommonInfo commonInfo, ITranslationClient translator, IWCFServiceFactory serviceFactory)
            : base(commonInfo, translator, serviceFactory)
        {
        }

        /// <summary>
        /// Both CanDelete and CanInsert return false, so on this screen only existing ranges can be
        /// changed.
        /// </summary>
        protected override bool CanDelete()
        {
            return false;
        }

        protected override bool CanInsert()
        {
            return false;
        }

        /// <summary>
        /// The type argument is not used. Every call copies the same eight fields of SelectedRange
        /// into one PortabilityUpdateDTO, so SelectedRange must be set.
        /// </summary>
        protected override void PortingUpdate(BackendService.OCH.Contracts.DTO.Transport.Enums.RangeUpdateType type)
        {
            var portUpdate = new PortabilityUpdateDTO {
                PortingCase = SelectedRange.PortingCase,
                ChargingInfo = SelectedRange.ChargingInfo,
                RoutingInfo = SelectedRange.RoutingInfo,
                Municipality = SelectedRange.Municipality,
                NumberType = SelectedRange.NumberType,
                SPC = SelectedRange.SPC,
                FirstPhoneNumber = SelectedRange.FirstPhoneNumber,
                LastPhoneNumber = SelectedRange.LastPhoneNumber
            };

            // A new service client is made for each call, and the using block disposes it once
            // UpdatePortability returns or throws.
            using (var client = _serviceFactory.CreateWCFService<INumberRangeService>()) {
                
                 client.Instance.UpdatePortability(new OperatorUserDTO(CommonInfo.OchOperatorUserId.Value), portUpdate);
            }
        }
    }
}
