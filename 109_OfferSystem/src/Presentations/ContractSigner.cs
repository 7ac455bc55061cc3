/*
 * A bindable row model for one contract signer. Each setter skips equal values, stores the new one
 * and raises PropertyChanged for that property name. Unlike the recipient and placeholder models,
 * it keeps no ObjectState, so edits are announced but not tracked.
 */
using OfferSystem.Contracts.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using WpfControls.Layout;
using Telerik.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommonDTO;
namespace OfferSystem.Presentations;

public class ContractSigner : INotifyPropertyChanged
{
    #region Properties

    /// <summary>
    /// The Display Order numbers set the order of the shown fields: Name, Email, Sign Text, then
    /// Signer Type.
    /// </summary>
    [Display(Order = 1)]
    [DisplayName("Name")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(false)]
    public string Name
    {
        get => name;
        set
        {
            // Equal values return early, so re-assigning the same value raises no event.
            if (name == value) return;
            name = value;
            NotifyPropertyChanged("Name");
        }
    }
    private string name;

    [Display(Order = 2)]
    [DisplayName("Email")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(false)]
    public string Email
    {
        get => email;
        set
        {
            if (email == value) return;
            email = value;
            NotifyPropertyChanged("Email");
        }
    }
    private string email;

    [Display(Order = 3)]
    [DisplayName("Sign Text")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(false)]
    public string SignText
    {
        get => signText;
        set
        {
            if (signText == value) return;
            signText = value;
            NotifyPropertyChanged("SignText");
        }
    }
    private string signText;

    [Display(Order = 4)]
    [DisplayName("Signer Type")]
    [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
    [ReadOnly(false)]
    public SignerType SignerType
    {
        get => signerType;
        set
        {
            if (signerType == value) return;
            signerType = value;
            NotifyPropertyChanged("SignerType");
        }
    }
    private SignerType signerType;

    [Display(AutoGenerateField = false)]
    public int Order
    {
        get => order;
        set
        {
            if (order == value) return;
            order = value;
            NotifyPropertyChanged("Order");
        }
    }
    private int order;

    #endregion Properties

    #region Implement INotifyPropertyChanged

    /// <summary>
    /// Raises PropertyChanged only when a handler is attached. Called with no name, it uses the
    /// calling member's name through CallerMemberName, though every setter here passes its name
    /// explicitly.
    /// </summary>
    public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion Implement INotifyPropertyChanged
}
