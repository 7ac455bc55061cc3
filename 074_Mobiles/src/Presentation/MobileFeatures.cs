/*
 * Holds a mobile's feature settings (barring flags, roaming limits, voicemail type, VoLTE and
 * others) as a bindable, change-tracking copy of its DTO. Every overridden setter skips equal
 * values and otherwise calls NotifyPropertyChanged. Once construction has set IsInitialized, that
 * call raises PropertyChanged and turns an Unchanged object into Modified. The constructor's DTO
 * is kept so ResetChanges can restore it. Two groups follow coupled rules:
 * DataRoamingLimitationDefault clears the four roaming-limit flags together, and IsDataOnly and
 * Volte act as a pair in which turning one on turns the other off.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;

namespace Mobiles.Presentation;

public class MobileFeatures : MobileFeaturesDTO, INotifyPropertyChanged
{
	private string highSpeedNumber;

	private bool callAsAnonymous;

	private bool callWaiting;

	private bool callRoaming;

	private bool dataRoaming;

	private bool dataRoamingNoLimit;

	private bool dataRoamingLimitation;

	private bool dataRoamingNoOverdraw;

	private bool dataRoamingEuNoOverdraw;

	private bool denyPaidSMS;

	private bool blockInternationalCalls;

	private bool blockOutgoingCalls;

	private bool blockInternationalCallsExceptDK;

	private bool blockIncomingCallsWhenRoaming;

	private bool blockMaritimeCalls;

	private bool blockReceiveSMS;

	private bool blockSendSMS;

	private bool blockMMS;

	private bool isHLRCallForwardingEnabled;

	private bool aPN;

	private bool denyData;

	private int? speedDrop;

	private VoicemailType voicemailType;

	private bool isDataOnly;

	private bool listedNumber;

	private string iPNumber;

	private int? callLimit;

	private bool suspended;

	private bool fixnetToMobileAreInternal;

	private bool volte;

	private bool callLimitMail;

	private bool allowSmartwatch;

	private bool debugSmartwatch;

	private bool overridePricePlan;

	/// <summary>
	/// Null when built with the parameterless constructor, and ResetChanges then does nothing.
	/// </summary>
	private MobileFeaturesDTO mobileFeaturesData = null;

	private MobilesObjectState objectState = MobilesObjectState.Unchanged;

	/// <summary>
	/// ctor for MobileFeatures
	/// </summary>
	public MobileFeatures()
	{
		IsInitialized = true;
	}

	/// <summary>
	/// ctor for MobileFeatures
	/// </summary>
	public MobileFeatures(MobileFeaturesDTO mobileFeatures)
	{
		mobileFeaturesData = mobileFeatures;
		// Runs while IsInitialized is still false, so setters reached from here neither notify nor
		// mark Modified. The IsDataOnly and Volte guards still apply to whatever is loaded through
		// them.
		this.FillBaseProperties(mobileFeatures);
		IsInitialized = true;
	}

	/// <summary>
	/// ctor for MobileFeatures
	/// </summary>
	public MobileFeatures(MobileFeaturesDTO mobileFeatures, MobilesObjectState objectState)
		: this(mobileFeatures)
	{
		IsInitialized = false;
		// The given state goes straight into the field, bypassing the ObjectState setter and its
		// event.
		this.objectState = objectState;
		IsInitialized = true;
	}

	public void ResetChanges()
	{
		if (mobileFeaturesData != null)
		{
			this.FillBaseProperties(mobileFeaturesData);
			if (ObjectState != MobilesObjectState.Added)
			{
				// Restoring the snapshot goes through the setters with notifications live, so it
				// may first mark the object Modified. This line then settles it back to Unchanged,
				// while Added is kept.
				ObjectState = MobilesObjectState.Unchanged;
			}
		}
	}

	public override string HighSpeedNumber
	{
		get { return highSpeedNumber; }
		set
		{
			if (highSpeedNumber == value) return;
			highSpeedNumber = value;
			NotifyPropertyChanged();
		}
	}

	public override bool CallAsAnonymous
	{
		get { return callAsAnonymous; }
		set
		{
			if (callAsAnonymous == value) return;
			callAsAnonymous = value;
			NotifyPropertyChanged();
		}
	}

	public override bool CallWaiting
	{
		get { return callWaiting; }
		set
		{
			if (callWaiting == value) return;
			callWaiting = value;
			NotifyPropertyChanged();
		}
	}

	public override bool CallRoaming
	{
		get { return callRoaming; }
		set
		{
			if (callRoaming == value) return;
			callRoaming = value;
			NotifyPropertyChanged();
		}
	}

	public override bool DataRoaming
	{
		get { return dataRoaming; }
		set
		{
			if (dataRoaming == value) return;
			dataRoaming = value;
			NotifyPropertyChanged();
		}
	}

	public override bool DataRoamingNoLimit
	{
		get { return dataRoamingNoLimit; }
		set
		{
			if (dataRoamingNoLimit == value) return;
			dataRoamingNoLimit = value;
			NotifyPropertyChanged();
		}
	}

	public override bool DataRoamingLimitation
	{
		get { return dataRoamingLimitation; }
		set
		{
			if (dataRoamingLimitation == value) return;
			dataRoamingLimitation = value;
			NotifyPropertyChanged();
		}
	}

	public override bool DataRoamingNoOverdraw
	{
		get { return dataRoamingNoOverdraw; }
		set
		{
			if (dataRoamingNoOverdraw == value) return;
			dataRoamingNoOverdraw = value;
			NotifyPropertyChanged();
		}
	}

	public override bool DataRoamingEuNoOverdraw
	{
		get { return dataRoamingEuNoOverdraw; }
		set
		{
			if (dataRoamingEuNoOverdraw == value) return;
			dataRoamingEuNoOverdraw = value;
			NotifyPropertyChanged();
		}
	}

	public bool DataRoamingLimitationDefault
	{
		get
		{
			// True only when none of the four roaming-limit flags is set. For example,
			// DataRoamingNoLimit being true makes it false.
			return !DataRoamingNoLimit && !DataRoamingLimitation && !DataRoamingEuNoOverdraw && !DataRoamingNoOverdraw;
		}
		set
		{
			// Assigning false does nothing. Only true has an effect, and it clears all four flags.
			if (!value)
			{
				return;
			}
			DataRoamingNoLimit = false;
			DataRoamingLimitation = false;
			DataRoamingEuNoOverdraw = false;
			DataRoamingNoOverdraw = false;
			// The four setters above already notify for any flag they changed. These calls raise
			// all five names again regardless, so even when every flag was already false,
			// selecting the default raises five events and marks an Unchanged object Modified.
			NotifyPropertyChanged("DataRoamingLimitationDefault");
			NotifyPropertyChanged("DataRoamingNoLimit");
			NotifyPropertyChanged("DataRoamingLimitation");
			NotifyPropertyChanged("DataRoamingEuNoOverdraw");
			NotifyPropertyChanged("DataRoamingNoOverdraw");
		}
	}

	public override bool DenyPaidSMS
	{
		get { return denyPaidSMS; }
		set
		{
			if (denyPaidSMS == value) return;
			denyPaidSMS = value;
			NotifyPropertyChanged();
		}
	}

	public override bool BlockInternationalCalls
	{
		get { return blockInternationalCalls; }
		set
		{
			if (blockInternationalCalls == value) return;
			blockInternationalCalls = value;
			NotifyPropertyChanged();
		}
	}

	public override bool BlockOutgoingCalls
	{
		get { return blockOutgoingCalls; }
		set
		{
			if (blockOutgoingCalls == value) return;
			blockOutgoingCalls = value;
			NotifyPropertyChanged();
		}
	}

	public override bool BlockInternationalCallsExceptDK
	{
		get { return blockInternationalCallsExceptDK; }
		set
		{
			if (blockInternationalCallsExceptDK == value) return;
			blockInternationalCallsExceptDK = value;
			NotifyPropertyChanged();
		}
	}

	public override bool BlockIncomingCallsWhenRoaming
	{
		get { return blockIncomingCallsWhenRoaming; }
		set
		{
			if (blockIncomingCallsWhenRoaming == value) return;
			blockIncomingCallsWhenRoaming = value;
			NotifyPropertyChanged();
		}
	}

	public override bool BlockMaritimeCalls
	{
		get { return blockMaritimeCalls; }
		set
		{
			if (blockMaritimeCalls == value) return;
			blockMaritimeCalls = value;
			NotifyPropertyChanged();
		}
	}

	public override bool BlockReceiveSMS
	{
		get { return blockReceiveSMS; }
		set
		{
			if (blockReceiveSMS == value) return;
			blockReceiveSMS = value;
			NotifyPropertyChanged();
		}
	}

	public override bool BlockSendSMS
	{
		get { return blockSendSMS; }
		set
		{
			if (blockSendSMS == value) return;
			blockSendSMS = value;
			NotifyPropertyChanged();
		}
	}

	public override bool BlockMMS
	{
		get { return blockMMS; }
		set
		{
			if (blockMMS == value) return;
			blockMMS = value;
			NotifyPropertyChanged();
		}
	}

	public override bool IsHLRCallForwardingEnabled
	{
		get { return isHLRCallForwardingEnabled; }
		set
		{
			if (isHLRCallForwardingEnabled == value) return;
			isHLRCallForwardingEnabled = value;
			NotifyPropertyChanged();
		}
	}

	public override bool APN
	{
		get { return aPN; }
		set
		{
			if (aPN == value) return;
			aPN = value;
			NotifyPropertyChanged();
		}
	}

	public override bool DenyData
	{
		get { return denyData; }
		set
		{
			if (denyData == value) return;
			denyData = value;
			NotifyPropertyChanged();
		}
	}

	public override int? SpeedDrop
	{
		get { return speedDrop; }
		set
		{
			if (speedDrop == value) return;
			speedDrop = value;
			NotifyPropertyChanged();
		}
	}

	public override VoicemailType VoicemailType
	{
		get { return voicemailType; }
		set
		{
			if (voicemailType == value) return;
			voicemailType = value;
			NotifyPropertyChanged();
		}
	}

	public override bool IsDataOnly
	{
		get { return isDataOnly; }
		set
		{
			// Ignores repeats and refuses to clear IsDataOnly unless Volte is on. Trace: with both
			// false, assigning false returns at once and assigning true stores it. With IsDataOnly
			// true and Volte false, assigning false also returns, so IsDataOnly goes off only when
			// Volte is switched on.
			if (isDataOnly == value || !volte && !value)
			{
				return;
			}
			isDataOnly = value;
			if (isDataOnly && volte)
			{
				// Written to the field, not through Volte, and announced by name so bindings
				// refresh. The "Volte" event comes before the one for IsDataOnly.
				volte = false;
				NotifyPropertyChanged("Volte");
			}
			NotifyPropertyChanged();
		}
	}

	public override bool? OverridePricePlan
	{
		get { return overridePricePlan; }
		set
		{
			if (overridePricePlan == value)
			{
				return;
			}
			// The stored value is a plain bool, so null is kept as false. A null value never
			// equals the stored bool in the check above, so assigning null raises the event and
			// can mark Modified even when the value stays false.
			overridePricePlan = value.HasValue && value.Value;
			NotifyPropertyChanged();
		}
	}

	public override bool ListedNumber
	{
		get { return listedNumber; }
		set
		{
			if (listedNumber == value) return;
			listedNumber = value;
			NotifyPropertyChanged();
		}
	}

	public override string IPNumber
	{
		get { return iPNumber; }
		set
		{
			if (iPNumber == value) return;
			iPNumber = value;
			NotifyPropertyChanged();
		}
	}

	public override int? CallLimit
	{
		get { return callLimit; }
		set
		{
			if (callLimit == value) return;
			callLimit = value;
			NotifyPropertyChanged();
		}
	}

	public override bool Suspended
	{
		get { return suspended; }
		set
		{
			if (suspended == value) return;
			suspended = value;
			NotifyPropertyChanged();
		}
	}

	public override bool FixnetToMobileAreInternal
	{
		get { return fixnetToMobileAreInternal; }
		set
		{
			if (fixnetToMobileAreInternal == value) return;
			fixnetToMobileAreInternal = value;
			NotifyPropertyChanged();
		}
	}

	public override bool Volte
	{
		get { return volte; }
		set
		{
			// Mirrors the IsDataOnly guard: switching Volte off is ignored unless IsDataOnly is
			// on. As a result, once either flag has been turned on, these setters never leave both
			// off.
			if (volte == value || !isDataOnly && !value)
			{
				return;
			}
			volte = value;
			if (isDataOnly && volte)
			{
				// Turning Volte on clears IsDataOnly directly. For example, setting Volte to true
				// on a data-only entry leaves IsDataOnly false and raises "IsDataOnly", then
				// "Volte".
				isDataOnly = false;
				NotifyPropertyChanged("IsDataOnly");
			}
			NotifyPropertyChanged();
		}
	}

	public override bool CallLimitMail
	{
		get { return callLimitMail; }
		set
		{
			if (callLimitMail == value) return;
			callLimitMail = value;
			NotifyPropertyChanged();
		}
	}

	public override bool AllowSmartwatch
	{
		get { return allowSmartwatch; }
		set
		{
			if (allowSmartwatch == value) return;
			allowSmartwatch = value;
			NotifyPropertyChanged();
		}
	}

	public override bool DebugSmartwatch
	{
		get { return debugSmartwatch; }
		set
		{
			if (debugSmartwatch == value) return;
			debugSmartwatch = value;
			NotifyPropertyChanged();
		}
	}

	#region Implements the INotifyPropertyChanged interface
	protected bool IsInitialized { get; set; }

	public void SetObjectState(MobilesObjectState state)
	{
		// Lets outside code set the state despite the protected setter. Assigning the current
		// state raises nothing.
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
			// The name check relies on CallerMemberName passing "ObjectState" from the ObjectState
			// setter. Without it, setting Modified would notify again and come back here. Only
			// Unchanged is promoted, so Added stays Added when a feature is edited.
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
