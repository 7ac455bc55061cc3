namespace jalvoTra
{
    /// <summary>
    /// Available security functions
    /// </summary>
    public enum EmployeeFunctions
    {
        /// <summary>
        /// Kan slette ordre
        /// </summary>
        ipoffice_DeleteOrder = 5,

        /// <summary>
        /// Vis adresse og næsteringsinformation
        /// </summary>
        ipoffice_NextOfKin = 6,

        /// <summary>
        /// Synkroniser med TFS
        /// </summary>
        ipoffice_TFSSync = 7,

        /// <summary>
        /// Kan rette logindata
        /// </summary>
        ipoffice_AllowLoginEdit = 9,

        /// <summary>
        /// Refakturer en faktura på en ordre
        /// </summary>
        ipoffice_ReInvoiceOrder = 14,

        /// <summary>
        /// Sætter Rabat % for 2IP kunder ud fra importeret Excel tal
        /// </summary>
        ipoffice_SetDiscountrateFromPortings = 18,

        /// <summary>
        /// Kan oprette porteringer til switchole via knappen 'Opret porteringer' på ordren uanset ordrens/porteringens status
        /// </summary>
        ipoffice_createOCHPorting = 24,

        /// <summary>
        /// Kan lukkes sagsnoter version 2
        /// </summary>
        ipoffice_AllowCloseOrdertasks = 26,

        /// <summary>
        /// Kan gøre en ordre usendt igen når hele ordren er ok
        /// </summary>
        ipoffice_UndoOrder = 27,

        /// <summary>
        /// Move order to a whitelabel customer
        /// </summary>
        ipoffice_MoveToOtherCustomer = 30,

        /// <summary>
        /// Is allowed to create orders on other whitelabel customers in its own company
        /// </summary>
        ipoffice_CrossWhiteLabels = 31,

        /// <summary>
        /// Allow BCC when sending password by mail
        /// </summary>
        ipoffice_AllowBCCWhenSendPasswordByMail = 58,

        /// <summary>
        /// Kan kassere labels
        /// </summary>
        ipoffice_CancelLabel = 59,

        /// <summary>
        /// Allow change order status to / from leasing conform
        /// </summary>
        ipoffice_ChangeLeasingOrder = 61,

        /// <summary>
        /// Allow changing of alias used to login with in OWIN
        /// </summary>
        ipoffice_identityService = 62,

        /// <summary>
        /// Is allowed to open/edit Economic financing dialog
        /// </summary>
        ipoffice_CreateEconomicCustomer = 63,

        /// <summary>
        /// Is allowed to change invoicedata. Only for company not for white label.
        /// </summary>
        ipoffice_ChangeCompanyInvoiceData = 66,

        /// <summary>
        /// Is allowed to change account-number for own company
        /// </summary>
        ipoffice_ChangeCompanyAccountNumber = 68,

        /// <summary>
        /// Confirm order for the employee with "Confirm order" + Access to close all tasks in the orders tasklist
        /// </summary>
        ipoffice_ConfirmOrder = 71,

        /// <summary>
        /// Edit orders ending with CVR 0000000000 on customer without CVR
        /// </summary>
        ipoffice_EditCustomerWithNoCVR = 72,

        /// <summary>
        /// Edit date generated from sent and automatic bottons. +All access to redo when Gross fastnet erp returns invalid.
        /// </summary>
        ipoffice_EditInvoiceDate = 73,

        /// <summary>
        /// Invoice orders for the employee with "Invoice order"
        /// </summary>
        ipoffice_InvoiceOrder = 74,

        /// <summary>
        /// (Not in use)
        /// </summary>
        ipoffice_CanCloseEmployees = 81,

        /// <summary>
        /// Can edit CVR number on customers with invoices
        /// </summary>
        ipoffice_AllowEditCvrOnCustomerWithInvoices = 82,
        
        /// <summary>
        /// Is allowed to edit marketing information
        /// </summary>
        ipoffice_EditMarketingInformation = 83,

        /// <summary>
        /// Create e-conomic customer
        /// </summary>
        ipoffice_CreateEconomic = 84,

        /// <summary>
        /// Can edit description on tasks
        /// </summary>
        ipoffice_CanEditTaskDescription = 86,
        
        /// <summary>
        /// Can see "Svar til regnskabsmail"-textbox
        /// </summary>
        ipoffice_ReplyEmailAccounting = 87,

        /// <summary>
        /// Allow editing or order delivery address
        /// </summary>
        ipoffice_AllowEditOrderDeliveryAddress = 94,

        /// <summary>
        /// Allow sending bulk emails
        /// </summary>
        ipoffice_AllowSendBulkEmails = 127,

        /// <summary>
        /// Add and edit mailinglists with /send mails via HTML mailContractRule
        /// </summary>
        ipoffice_BulkEmail_ManageLists = 10098,

        /// <summary>
        /// Can create mobile specific events
        /// </summary>
        ipoffice_CanCreateMobileEvent = 10124,

        /// <summary>
        /// Show "Afslut" button for conracts
        /// </summary>
        ipoffice_AllowCloseMobile = 10130,

        /// <summary>
        /// Show "Genåbn" button for contracts
        /// </summary>
        ipoffice_AllowReopenMobile = 10131,

        /// <summary>
        /// Can manage call-controll email forward rules where supporter has been set as default receiver
        /// </summary>
        ipoffice_AllowManageEmailForwardRules = 10140,

        /// <summary>
        /// Can manage and create new call-controll email forward rule
        /// </summary>
        ipoffice_AllowCreateNewEmailForwardRules = 10143,

        /// <summary>
        /// Are allowed to active crm events
        /// </summary>
        ipoffice_AllowEventActivation = 10182,

        /// <summary>
        /// Kan tjekke status i TFS
        /// </summary>
        ipoffice_AllowTfsTaskCheck = 10806,

        /// <summary>
        /// Kan redigere kundens overførselskolonner
        /// </summary>
        ipoffice_AllowEditCustomerTransferColums = 10840,

        /// <summary>
        /// Kan printe forsendelseslabels
        /// </summary>
        ipoffice_PrintShippingLabel = 10989,

        /// <summary>
        /// Kan ændre enreach personer
        /// </summary>
        ipoffice_AllowSettingEnreachContact = 11100,

        /// <summary>
        /// Send mails with HTML via online-system.
        /// </summary>
        Communicator_ManageMessages = 1002,

        /// <summary>
        /// Can manage programs in Communicator
        /// </summary>
        Communicator_ManagePrograms = 10041,

        /// <summary>
        /// Show all companies in Communicator
        /// </summary>
        Communicator_ShowAllCompanies = 10042,

        /// <summary>
        /// Show employees company in Communicator
        /// </summary>
        Communicator_ShowOnlyOwnCompany = 10043,

        /// <summary>
        /// Show employees company and all companies created by that company
        /// </summary>
        Communicator_ShowOwnAndCreatedCompanies = 10044,

        /// <summary>
        /// Economic api indstillinger
        /// </summary>
        Economic_API_Company_Edit = 10709,

        /// <summary>
        /// Identity
        /// User management
        /// Can configure roles for employee
        /// </summary>
        Identity_Configure_Roles = 252,

        /// <summary>
        /// Identity
        /// Role management
        /// Configure company roles
        /// </summary>
        Identity_Configure_Users = 257,

        /// <summary>
        /// Ipoffice
        /// can login
        /// </summary>
        ipoffice_AllowIpofficeUse = 500,

        /// <summary>
        /// PBX Designer
        /// </summary>
        ipoffice_PBXDesignerFullAccess = 10009,
        /// <summary>
        /// The numbers in this enum are explicit, non-contiguous permission codes rather than
        /// ordinals, and they are not kept in numeric order in the source (for example, 10407 sits
        /// between 10392 and 10393). Renumbering or reusing a value changes which permission a
        /// check refers to, so a new member needs a fresh number that no existing member uses. The
        /// three PBX Designer levels take the consecutive codes 10009, 10010 and 10011, with full
        /// access first.
        /// </summary>
        ipoffice_PBXDesignerDealerAccess = 10010,
        /// <summary>
        /// The user access level ends the consecutive PBX Designer block. The next member starts
        /// again at 10012, so no code is free between these levels.
        /// </summary>
        ipoffice_PBXDesignerUserAccess = 10011,

        /// <summary>
        /// Enables context menu in search tree
        /// </summary>
        ipoffice_EnableSearchTreeContextMenu = 10012,

        /// <summary>
        /// Access to all companies and logins
        /// </summary>
        ipoffice_AccessAllCompaniesAndLogins = 10013,

        /// <summary>
        /// Administrator
        /// Edit sales labels
        /// </summary>
        ipoffice_OrderEditSalesAndLeads = 10015,

        /// <summary>
        /// Enables program definition shortcut
        /// </summary>
        ipoffice_EnableProgramDefinitionShortcut = 10016,

        /// <summary>
        /// Kan ændre mail nr. direkte til CommWeb DB.
        /// </summary>
        ipoffice_EditMailNo = 10017,

        /// <summary>
        /// Administrator
        /// </summary>
        ipoffice_isUserAdmin = 10018,

        /// <summary>
        /// Is user at least supporter
        /// </summary>
        ipoffice_IsUserAtleastSupporter = 10019,

        /// <summary>
        /// Enables setup company pane
        /// </summary>
        ipoffice_EnableSetupCompanyPane = 10020,

        /// <summary>
        /// Komplet redigere prisberegningsprocedure.
        /// </summary>
        ipoffice_DeveloperRatingProcedure = 10031,

        /// <summary>
        /// Redigere lokationsnumre i alle lande.
        /// </summary>
        ipoffice_EditLocationNumbers = 10032,

        /// <summary>
        /// Fetches startups TaskItems from TaskService instead of FastnetERP.
        /// </summary>
        ipoffice_FetchStartups = 10080,

        /// <summary>
        /// Can change donor ICC
        /// </summary>
        ipoffice_ChangeDonorICC = 10081,

        /// <summary>
        /// Can create mobiles
        /// </summary>
        ipoffice_CreateMobiles = 10087,

        /// <summary>
        /// Can delete mobiles
        /// </summary>
        ipoffice_DeleteMobiles = 10088,

        /// <summary>
        /// Can edit mobile numbers
        /// </summary>
        ipoffice_MobileEditPorting = 10106,

        /// <summary>
        /// Can edit contact persons
        /// </summary>
        ipoffice_EditContactPersons = 10119,

        /// <summary>
        /// Can edit releasenotes
        /// </summary>
        ipoffice_ReleaseNotes_Edit = 10121,

        /// <summary>
        /// Can see whitelabel employees
        /// </summary>
        ipoffice_ShowWLEmployees = 10134,

        /// <summary>
        /// Identity
        /// Can get employees
        /// </summary>
        Identity_Employees_Get = 10135,

        /// <summary>
        /// Identity
        /// Can update employees
        /// </summary>
        Identity_Employees_Update = 10136,

        /// <summary>
        /// Identity
        /// Can delete employees
        /// </summary>
        Identity_Employees_Delete = 10137,

        /// <summary>
        /// Can cross whitelabels to move DDIs
        /// </summary>
        ipoffice_MoveDDIBetweenWLs = 10169,

        /// <summary>
        /// Can activate and deactivate eSim cards on mbx
        /// </summary>
        ipoffice_ChangeESim = 10180,

        /// <summary>
        /// Can generate url to customer and users
        /// </summary>
        TeamsPresence_GenerateUrl = 10248,

        /// <summary>
        /// Kan se egne oplysninger i tabelen Tenant
        /// </summary>
        TeamsPresence_Tenant_Show = 10331,

        /// <summary>
        /// Kan se andres oplysninger i tabelen Tenant
        /// </summary>
        TeamsPresence_Tenant_ShowOther = 10332,

        /// <summary>
        /// Kan slette egne oplysninger i tabelen Tenant
        /// </summary>
        TeamsPresence_Tenant_Remove = 10333,

        /// <summary>
        /// Kan slette andres oplysninger i Tenant
        /// </summary>
        TeamsPresence_Tenant_RemoveOther = 10334,

        /// <summary>
        /// Kan hente egne oplysninger i Task
        /// </summary>
        TaskService_Task_Get = 10391,

        /// <summary>
        /// Kan redigere egne oplysninger i Task
        /// </summary>
        TaskService_Task_Edit = 10392,

        /// <summary>
        /// Kan redigere andres oplysninger i Task
        /// </summary>
        TaskService_Task_Edit_Other = 10407,

        /// <summary>
        /// Kan slette egne oplysninger i Task
        /// </summary>
        TaskService_Task_Delete = 10393,

        /// <summary>
        /// Kan redigere andres oplysninger i Task i samme virksomhed
        /// </summary>
        TaskService_Task_OtherWhitelabel = 10394,

        /// <summary>
        /// Kan hente egne oplysninger i TaskItem
        /// </summary>
        TaskService_TaskItem_Get = 10395,

        /// <summary>
        /// Kan tilføje egne oplysninger i TaskItem
        /// </summary>
        TaskService_TaskItem_Create = 10396,

        /// <summary>
        /// Kan redigere egne oplysninger i TaskItem
        /// </summary>
        TaskService_TaskItem_Update = 10397,

        /// <summary>
        /// Kan redigere andres oplysninger i TaskItem
        /// </summary>
        TaskService_TaskItem_Update_Other = 10408,

        /// <summary>
        /// Kan slette egne oplysninger i TaskItem
        /// </summary>
        TaskService_TaskItem_Delete = 10398,

        /// <summary>
        /// Kan hente kontaktpersoner for den aktuelle virksomhed
        /// </summary>
        CompanyService_ContactPersons_Get = 10417,

        /// <summary>
        /// Kan redigere kontaktpersoner for den aktuelle virksomhed
        /// </summary>
        CompanyService_ContactPersons_Edit = 10418,

        /// <summary>
        /// Can update anonymousInboundCalls
        /// </summary>
        CompanyService_CompanyAnonymousInboundCalls_Update = 10841,

        /// <summary>
        ///  Kan starte og slutte microsoft teams presence
        /// </summary>
        TeamsPresence_CompanyConfiguration_Edit = 10510,

        /// <summary>
        /// Kan hente egne oplysninger i tabelen arguments
        /// </summary>
        TeamsPresence_CompanyConfiguration_Get = 10511,

        /// <summary>
        /// Order
        /// Manage
        /// Edit order type
        /// </summary>
        Order_Manage_OrderType_Edit = 10163,

        /// <summary>
        /// OfferSystem
        /// </summary>
        OfferSystem_Offer_Edit = 10875,

        /// <summary>
        /// OfferSystem
        /// Syncs
        /// Contracts
        /// Add normal contratc to sync queue
        /// </summary>
        OfferSystem_Syncs_Contracts = 10961,

        /// <summary>
        /// CloudFactory
        /// Tokens
        /// can get tokens
        /// </summary>
        CloudFactorySystem_Tokens_Get = 11074,

        /// <summary>
        /// CloudFactory
        /// Tokens
        /// can edit tokens
        /// </summary>
        CloudFactorySystem_Tokens_Edit = 11075,

        /// <summary>
        /// CloudFactory
        /// Tokens
        /// can delete tokens
        /// </summary>
        CloudFactorySystem_Tokens_Delete = 11076,

        /// <summary>
        /// CloudFactory
        /// developer
        /// can refresh tokens
        /// </summary>
        CloudFactorySystem_Developer_RefreshTokens = 11078,

        /// <summary>
        /// CloudFactory
        /// ProductMapping
        /// can get
        /// </summary>
        CloudFactorySystem_ProductMapping_Get = 11080,

        /// <summary>
        /// CloudFactory
        /// ProductMapping
        /// can update
        /// </summary>
        CloudFactorySystem_ProductMapping_Edit = 11081,

        /// <summary>
        /// CloudFactory
        /// ProductMapping
        /// can delete
        /// </summary>
        CloudFactorySystem_ProductMapping_Delete = 11082,

        /// <summary>
        /// CloudFactory
        /// SupportData
        /// can get
        /// </summary>
        CloudFactorySystem_SupportData_Get = 11084,

        /// <summary>
        /// CloudFactory
        /// customers
        /// can get
        /// </summary>
        CloudFactorySystem_Customers_Get = 11086,

        /// <summary>
        /// CloudFactory
        /// customers
        /// can get other
        /// </summary>
        CloudFactorySystem_Customers_Get_Other = 11094,

        /// <summary>
        /// CloudFactory
        /// CustomerMappings
        /// can get
        /// </summary>
        CloudFactorySystem_CustomerMappings_Get = 11088,

        /// <summary>
        /// CloudFactory
        /// CustomerMappings
        /// can get other companies mappings
        /// </summary>
        CloudFactorySystem_CustomerMappings_Get_Other = 11089,

        /// <summary>
        /// CloudFactory
        /// CustomerMappings
        /// can update
        /// </summary>
        CloudFactorySystem_CustomerMappings_Edit = 11090,

        /// <summary>
        /// CloudFactory
        /// CustomerMappings
        /// can update other companies mappings
        /// </summary>
        CloudFactorySystem_CustomerMappings_Edit_Other = 11092,

        /// <summary>
        /// CloudFactory
        /// CustomerMappings
        /// can delete
        /// </summary>
        CloudFactorySystem_CustomerMappings_Delete = 11091,

        /// <summary>
        /// CloudFactory
        /// CustomerMappings
        /// can delete other companies mappings
        /// </summary>
        CloudFactorySystem_CustomerMappings_Delete_Other = 11093,

        /// <summary>
        /// External package call
        /// Number central
        /// Add numbers
        /// </summary>
        NumberCentral_Numbers_Add = 10196,

        /// <summary>
        /// Revokes customer description access and prompts supporter to follow up
        /// </summary>
        ipoffice_CustomerFollowUp_Required = 11098,

        /// <summary>
        /// Can find quota
        /// </summary>
        SMSGateway_WhitelabelQuota_Get = 11119,

        /// <summary>
        /// Can edit quota
        /// </summary>
        SMSGateway_WhitelabelQuota_Edit = 11120,

        /// <summary>
        /// Can delete quota
        /// </summary>
        SMSGateway_WhitelabelQuota_Delete = 11121,

        /// <summary>
        /// Can find quota existing
        /// </summary>
        SMSGateway_CompanyQuota_Get = 11123,

        /// <summary>
        /// Can find quota existing
        /// </summary>
        SMSGateway_CompanyQuota_Get_Other = 11124,

        /// <summary>
        /// Can edit quota
        /// </summary>
        SMSGateway_CompanyQuota_Edit = 11125,

        /// <summary>
        /// Can edit quota other
        /// </summary>
        SMSGateway_CompanyQuota_Edit_Other = 11126,

        /// <summary>
        /// Can delete quota
        /// </summary>
        SMSGateway_CompanyQuota_Delete = 11127,

        /// <summary>
        /// Can delete quota other
        /// </summary>
        SMSGateway_CompanyQuota_Delete_Other = 11128,

        /// <summary>
        /// Can get other whitelabel than own
        /// </summary>
        CloudFactorySystem_Customers_Get_Whitelabel = 11129,

        /// <summary>
        /// Can edit financing rates
        /// </summary>
        Contracts_FinancingRate_Edit = 11135,

        /// <summary>
        /// Names the order, company and PBX screens use for rights listed above: each takes the
        /// code of the right it names, so the same grant opens both.
        /// </summary>
        Printconfirmation = ipoffice_ConfirmOrder,
        Invoice = ipoffice_InvoiceOrder,
        Orders = ipoffice_UndoOrder,
        UndoInvoice = ipoffice_ReInvoiceOrder,
        DeleteInvoices = ipoffice_DeleteOrder,
        ID14_MANAGE_INVOICE_COMPANY = ipoffice_ReInvoiceOrder,
        ID84_MANAGE_ECONOMICS_INVOICE = ipoffice_CreateEconomic,
        ID11135_CA_ALLOW_FINANCING_PARTNER_RATE_CHANGE = Contracts_FinancingRate_Edit,
        MoveToOtherCustomer = ipoffice_MoveToOtherCustomer,
        EditWhiteLabelCompanies = ipoffice_CrossWhiteLabels,
        ChangeInvoiceInfo = ipoffice_ChangeCompanyInvoiceData,
        ChangeAccountNr = ipoffice_ChangeCompanyAccountNumber,
        ChangeCvrWhenHavingInvoicesInEconomic = ipoffice_AllowEditCvrOnCustomerWithInvoices,
        _EmptyCvrNrOnCompany = ipoffice_EditCustomerWithNoCVR,
        IsCloseEmployeeAllowed = ipoffice_CanCloseEmployees,
        IsUseEmployeeLoginAllowed = ipoffice_AllowLoginEdit,
        EnreachContact = ipoffice_AllowSettingEnreachContact,
        MoveDDI = ipoffice_MoveDDIBetweenWLs,
        CanChangeTypeOfOrder = Order_Manage_OrderType_Edit,
        AllowToTurnOnOffLeasingInSDF = ipoffice_ChangeLeasingOrder,
        OrderLeadSaleAll = ipoffice_OrderEditSalesAndLeads,
        PRIVATE_PRINT_DELIVERY_NOTE = ipoffice_PrintShippingLabel,
        ChangeVirtualPhonestup = ipoffice_AllowCreateNewEmailForwardRules,
        ViewCompanyTransferSettings = ipoffice_AllowEditCustomerTransferColums,
        MainAdministrator = ipoffice_isUserAdmin,
        EmployeeAdmin = Identity_Configure_Roles,
        CompanyRoleConfig = Identity_Configure_Users,
        CompanyContact = CompanyService_ContactPersons_Get,
        CompanyContacts = CompanyService_ContactPersons_Get,
        ADMIN_VirtualPBX = ipoffice_PBXDesignerFullAccess,
        ADMIN_PBX_Dealer = ipoffice_PBXDesignerDealerAccess,
        CompanySetup_CF_CFTAB = CloudFactorySystem_CustomerMappings_Get,
        CompanySetup_CF_CFTAB_DEL = CloudFactorySystem_CustomerMappings_Delete,
        CompanySetup_CF_CUSTOMER = CloudFactorySystem_Customers_Get,
        CompanySetup_CF_CUSTOMER_ADD = CloudFactorySystem_CustomerMappings_Edit,
        BrowseGraphAccess = TeamsPresence_Tenant_Show,
        CompanySetup_GraphTenant = TeamsPresence_Tenant_Show,
        DeleteGraphAccess = TeamsPresence_Tenant_Remove,
        EditGraphAccess = TeamsPresence_GenerateUrl,
        CompanySetup_GraphInvite_BT = TeamsPresence_GenerateUrl,
        CompanySetup_TeamsSyncType = TeamsPresence_CompanyConfiguration_Get,
        CompanySetup_TeamsSyncTypeUpdate = TeamsPresence_CompanyConfiguration_Edit,
        EditTeamAutomaticStartState = TeamsPresence_CompanyConfiguration_Edit,
        CompanySetup_RLD_SMSTAB = SMSGateway_CompanyQuota_Get,
        CompanySetup_RLD_SMSTAB_ADD = SMSGateway_CompanyQuota_Edit,
        CompanyChangeSMSQuota = SMSGateway_CompanyQuota_Edit,

        /// <summary>
        /// Rights the order, company and PBX screens check whose function code is not known here.
        /// They take the fresh block from 90001 up, which no function in the database has (the
        /// codes above end at 11135), so they are never granted until their real codes are filled
        /// in. The codes are positive because the screens also pass them to the token check as uint.
        /// </summary>
        AdminDashbord = 90001,
        AdminForIPManager = 90002,
        AllSales = 90003,
        ApplyDiscount = 90004,
        CanChangeOrderTypeAdmin = 90005,
        CanEditPackages = 90006,
        CanPickESim = 90007,
        CompanyManagement = 90008,
        CompanyOffDealPricing = 90009,
        CreateOffer = 90010,
        DebtMasterAdministrator = 90011,
        DeveloperProgramming = 90012,
        EDIT_DELIVERYNOTES_ON_CONFIRMED_ORDERS = 90013,
        JavascriptIgnoreCompanyRestrictions = 90014,
        OwnerChange = 90015,
        PhoneConfigureProfileAdmin = 90016,
        Porting = 90017,
        RestrictedTestCompany1 = 90018,
        SDFResetSalesMan = 90019,
        ShowEconomicCustomerWin = 90020,
        ShowNumber = 90021,
        StatisticsForSalesPerson = 90022,
        UserAdministration = 90023,
        UserMobile = 90024,
        ViewCompanyInformation = 90025,
        ViewSMSStatistics = 90026,
        Warehouse = 90027,
        DataWHiteLabel_Lead_PlannedAppointments = 90028,
    }
}
