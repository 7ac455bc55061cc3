/*
 * Wraps a mobile card DTO as a change-tracking view model for WPF binding. Each overridden setter
 * stores a value only when it differs, then calls NotifyPropertyChanged, which raises
 * PropertyChanged and moves ObjectState from Unchanged to Modified. A DTO passed to a constructor
 * is kept as a snapshot that ResetChanges reloads and the read-only flags consult. Display-only
 * members derive a card type label and, for eSIM cards, a QR image of the activation code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using QRCoder;
using Telerik.Windows.Data;

namespace Mobiles.Presentation;

public class MobileCard : MobileCardDTO, INotifyPropertyChanged
{
	private DateTime? activated;

	private DateTime? closed;

	private string iCC;

	private string mSISDN;

	private SimCardDTO simCard;

	private CardType type;

	private string invoiceText;

	private CardTypeText cardText;

	private MobileCardDTO mobileCardData = null;

	private MobilesObjectState objectState = MobilesObjectState.Unchanged;

	/// <summary>
	/// ctor for MobileCard
	/// </summary>
	public MobileCard()
	{
		IsInitialized = true;
	}

	/// <summary>
	/// ctor for MobileCard
	/// </summary>
	public MobileCard(MobileCardDTO mobileCard)
	{
		mobileCardData = mobileCard;
		// IsInitialized is still false here, so any setter run while filling from the DTO raises
		// no event and leaves ObjectState Unchanged.
		this.FillBaseProperties(mobileCard);
		IsInitialized = true;
	}

	/// <summary>
	/// ctor for MobileCard
	/// </summary>
	public MobileCard(MobileCardDTO mobileCard, MobilesObjectState objectState)
		: this(mobileCard)
	{
		IsInitialized = false;
		// Written to the field rather than the property, so the given state, for example Added, is
		// kept as passed and no ObjectState event fires.
		this.objectState = objectState;
		IsInitialized = true;
	}

	public void ResetChanges()
	{
		if (mobileCardData != null)
		{
			// Refilling runs with notifications live, so each value that differs from the snapshot
			// raises PropertyChanged and may set Modified. The state is then put back to
			// Unchanged, except that an Added card stays Added.
			this.FillBaseProperties(mobileCardData);
			if (ObjectState != MobilesObjectState.Added)
			{
				ObjectState = MobilesObjectState.Unchanged;
			}
		}
	}

	public override DateTime? Activated
	{
		get { return activated; }
		set
		{
			if (activated == value) return;
			activated = value;
			NotifyPropertyChanged();
		}
	}

	public override DateTime? Closed
	{
		get { return closed; }
		set
		{
			if (closed == value) return;
			closed = value;
			NotifyPropertyChanged();
		}
	}

	public override string ICC
	{
		get { return iCC; }
		set
		{
			if (iCC == value) return;
			iCC = value;
			NotifyPropertyChanged();
		}
	}

	public override string MSISDN
	{
		get { return mSISDN; }
		set
		{
			if (mSISDN == value) return;
			mSISDN = value;
			NotifyPropertyChanged();

		}
	}

	public override SimCardDTO SimCard
	{
		get { return simCard; }
		set
		{
			if (simCard == value) return;
			simCard = value;
			NotifyPropertyChanged();
		}
	}

	public override CardType Type
	{
		get { return type; }
		set
		{
			if (type == value) return;
			type = value;
			NotifyPropertyChanged();
		}
	}

	[Display(AutoGenerateField = false)]
	public string CardText
	{
		get
		{
			// The label is computed once and cached, so later changes to Type or RelatedTo do not
			// alter it. First throws if no member of the enum list matches Type.
			if (cardText == null)
			{
				IEnumerable<EnumMemberViewModel> enums = EnumDataSource.FromType(typeof(CardType));
				EnumMemberViewModel ctDTO = enums.Where(x => (CardType)x.Value == Type).First();
				cardText = new CardTypeText(ctDTO);
				if (Type == CardType.MobileDataCardForAdditional)
				{
					// Takes the last character of RelatedTo, so a RelatedTo ending in "2" gives
					// the enum text followed by " 2". RelatedTo must hold at least one character
					// here.
					char numberPart = RelatedTo[RelatedTo.Length - 1];
					cardText.Text = $"{cardText.Text} {numberPart}";
				}
			}

			return cardText.Text;
		}
	}

	[Display(AutoGenerateField = false)]
	public bool MSISDNIsReadOnly
	{
		get
		{
			// This reads the loaded snapshot. A card made with the parameterless constructor has
			// none, so it is not read-only.
			if (Type == CardType.MobileVoiceCard && mobileCardData != null && mobileCardData.Created.HasValue)
			{
				return true;
			}

			return false;
		}
	}
	[Display(AutoGenerateField = false)]
	public bool ICCIsReadOnly
	{
		get
		{
			// Locks ICC under the same rule as MSISDN: a voice card whose snapshot has a Created
			// date.
			if (Type == CardType.MobileVoiceCard && mobileCardData != null && mobileCardData.Created.HasValue)
			{
				return true;
			}

			return false;
		}
	}
	[Display(AutoGenerateField = false)]
	public bool ActivedIsReadOnly
	{
		get
		{
			if (Type == CardType.MobileVoiceCard && mobileCardData != null && mobileCardData.Created.HasValue)
			{
				return true;
			}

			return false;
		}
	}
	[Display(AutoGenerateField = false)]
	public bool IsESim
	{
		get
		{
			if (SimCard == null)
			{
				return false;
			}
			else if (SimCard.Type != SimCardType.eSim)
			{
				return false;
			}

			return true;
		}
	}
	[Display(AutoGenerateField = false)]
	public System.Drawing.Bitmap ESimQR
	{
		get
		{
			// Returns null for non-eSIM cards and for eSIM cards without eSIM data. Otherwise it
			// builds a new QR bitmap on every read, at error-correction level Q with 20 pixels per
			// module.
			if (!IsESim || SimCard.ESimCard == null)
			{
				return null;
			}
			QRCodeGenerator qrGenerator = new QRCodeGenerator();
			QRCodeData qrCodeData = qrGenerator.CreateQrCode(SimCard.ESimCard.ActivationCode, QRCodeGenerator.ECCLevel.Q);
			QRCode qrCode = new QRCode(qrCodeData);
			return qrCode.GetGraphic(20);
		}
	}
	[Display(AutoGenerateField = false)]
	public BitmapImage DisplayESim
	{
		get
		{
			var esimQR = ESimQR;
			if (esimQR == null)
			{
				return null;
			}
			using (var memory = new MemoryStream())
			{
				esimQR.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
				memory.Position = 0;
				var bitmapimage = new BitmapImage();
				bitmapimage.BeginInit();
				bitmapimage.StreamSource = memory;
				// OnLoad decodes the whole stream during EndInit, which lets the image outlive the
				// MemoryStream disposed when the using block ends.
				bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapimage.EndInit();
				return bitmapimage;
			}
		}
	}

	public override string InvoiceText
	{
		get { return invoiceText; }
		set
		{
			if (invoiceText == value) return;
			invoiceText = value;
			NotifyPropertyChanged();
		}
	}

	#region Implements the INotifyPropertyChanged interface
	protected bool IsInitialized { get; set; }

	public void SetObjectState(MobilesObjectState state)
	{
		// Public route to the protected setter. It raises an ObjectState event only if the state
		// actually changes.
		ObjectState = state;
	}

	[Display(AutoGenerateField = false)]
	public MobilesObjectState ObjectState
	{
		get { return objectState; }
		protected set
		{
			if (objectState == value) return;
			objectState = value;
			NotifyPropertyChanged();
		}
	}

	protected void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
	{
		if (IsInitialized)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
			// A change to ObjectState itself is exempt, which stops the assignment below from
			// recursing. Any state other than Unchanged is left as it is. For example, editing ICC
			// on an Unchanged card raises "ICC", then "ObjectState" as the card becomes Modified.
			if (propertyName != "ObjectState")
			{
				if (ObjectState == MobilesObjectState.Unchanged)
				{
					ObjectState = MobilesObjectState.Modified;
				}
			}
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;
	#endregion Implements the INotifyPropertyChanged interface
}
