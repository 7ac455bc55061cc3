using jalvoTra.Classes;
using elbeLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Export;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using DocumentHelper;
using WebOrderModel;

namespace jalvoTra
{
	/// <summary>
	/// RadProgram criação de regras de negócio
	/// 
	/// </summary>
	public class mdiChild : Telerik.WinControls.UI.RadForm
	{
		private WebOrderModel.MyjalvoTraSystem program;

		/// <summary>
		/// Usado para ser disponibilizado dentro do form sem a necessidade de pedir selected row da grid.
		/// </summary>
		private DataRow _SelectedRow = null;

		private System.Windows.Forms.DataGridView _currentGrid;

		public Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
		private Telerik.WinControls.UI.RadLabelElement radLabelElement1;


		/// <summary>
		/// Usado para informar que o form faz refresh do Parent quando fechado
		/// </summary>
		public bool AutoRefreshParentOnClose = true;

		/// <summary>
		/// Diz se possui funcionalidades para o funcionamento do drag and drop
		/// Ao ativar o drag and drop é preciso ativar o AllowDrop([true]) no designer
		/// </summary>
		protected bool SupportFilesDrop = false;

		public List<DataRow> SelectedRows = null;
		private bool _isFormClosed = false;
		private bool _isSaving = false;
		private bool _hasChanges = false;
		private bool canAutoCloseForm = true;
		/// <summary>
		/// Boolean para evitar vários refreshs ao segurar o F5
		/// </summary>
		private bool IsF5LongPressed = false;

		public mdiChild()
		{
			//
			// Required for Windows Form Designer support
			//
			SelectedRowId = -1;
			// SelectedRowId starts at -1, which counts as "no record" for the drop logic and the
			// saved window position.
			InitializeComponent();
		}

		~mdiChild()
		{
			Dispose(false);
		}
		/// <summary>
		/// Informar se o form foi fechado
		/// </summary>
		public bool IsFormClosed
		{
			get { return _isFormClosed; }
		}

		/// <summary>
		/// Proxy serviceller
		/// </summary>
		public virtual Rad3Program RadProgram { get; set; }

		/// <summary>
		/// Retorna o grid do form para poder exportar, pagar imprimir.
		/// </summary>
		public virtual RadGridView RadGrid { get { return null; } }


		/// <summary>
		///  Ajusta a largura das colunas de acordo com a largura e o conteudo do mesmo
		/// </summary>
		/// <param name="radGridView"></param>
		public void BestFitColumns(RadGridView radGridView)
		{
			// Aqui você deve utilizar o tipo desejado do metodo best fit columns.
			radGridView.BestFitColumns(BestFitColumnMode.DisplayedCells);
		}

		#region Translations
		/// <summary>
		/// Traduz os itens do radDropDownListElement
		/// </summary>
		/// <param name="dropDown">RadDropDownList.DropDownListElement</param>
		public void TranslateRadDropDownListElement(RadDropDownListElement dropDown)
		{
			if (dropDown != null)
			{
				foreach (var item in dropDown.Items)
				{
					item.Text = Translations.Translation.GetTranslation(item.Text);
				}
			}
		}

		#endregion Translations

		#region Wait form

		public void ShowWaitForm()
		{
			Cursor.Current = Cursors.WaitCursor;

		}

		public void HideWaitForm()
		{
			Cursor.Current = Cursors.Default;
		}
		#endregion

		/// <summary>
		/// ERP Program table
		/// </summary>
		public WebOrderModel.MyjalvoTraSystem Program
		{
			get { return program; }
			set { program = value; }
		}

		/// <summary>
		/// Exportar para Excel generico igual para todas as janelas que herdem deste formWindow
		/// </summary>
		public virtual void OnExportToExcel(DocumentFormatExt documentFormat, bool noGrouping)
		{
			var exportTo = new ExportTo();
			exportTo.ExportToExcel(RadProgram, documentFormat);
		}

		#region Properties used by RadProgram
		/// <summary>
		/// Usado para informar que o form está atualizando ou gravando dados
		/// </summary>
		public virtual bool IsSaving
		{
			get
			{
				// Read-only users always read false here, whatever was stored, so no save prompt
				// or saving state is ever reported for them. In design mode Helper.loginResult is
				// not read, which lets the designer load the form without a login.
				if (!IsDesignMode)
				{
					if (Helper.loginResult.UserLogin.ReadOnlyAccess)
						return false;
				}
				return _isSaving;
			}
			set { _isSaving = value; }
		}

		/// <summary>Whether the form is being shown in the designer (where no one is signed in).</summary>
		protected bool IsDesignMode => DesignMode || System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime;

		/// <summary>
		/// Usado para informar que dados foram alterados, utilizado para pergunar se deseja salvar ao fechar formulario
		/// </summary>
		public virtual bool HasChanges
		{
			get
			{
				// Same read-only rule as IsSaving. A read-only user never has HasChanges true, so
				// FormClosing never asks them to save.
				if (!IsDesignMode)
				{
					if (Helper.loginResult.UserLogin.ReadOnlyAccess)
						return false;
				}
				return _hasChanges;
			}
			set { _hasChanges = value; }
		}

		/// <summary>
		/// Usado pela janela principal (RadMain) para posiciona as janelas
		/// </summary>
		public virtual string PositionKey
		{
			get
			{
				// The program ID is used as the key when there is one. Otherwise the full type
				// name is used, so windows without a program share one saved position per form
				// type.
				return program != null ? program.ID.ToString() : GetType().FullName;
			}
		}


		/// <summary>
		/// Utilizado para selecionar linha da grid. 
		/// </summary>
		public virtual DataRow SelectedRow
		{
			get
			{
				return _SelectedRow;
			}
			set
			{
				// OnSelectedRowChanged runs only when a different row instance is assigned, so
				// setting the same row again raises nothing.
				if (!object.ReferenceEquals(_SelectedRow, value))
				{
					_SelectedRow = value;
					if (RadProgram != null)
					{
						RadProgram.OnSelectedRowChanged();
					}
				}
			}
		}

		/// <summary>
		/// Usado pelo atached file para detectar mudanças na coluna ID da linha da grid selecionada
		/// </summary>
		public int SelectedRowId
		{
			get; set;
		}
		#endregion Properties used by RadProgram



		public virtual bool DisableExportToExcel
		{
			get { return false; }
		}

		public virtual bool DisableExportToCsv
		{
			get { return false; }
		}

		public virtual bool DisableExportToExcelGrouping
		{
			get { return false; }
		}

		/// <summary>
		/// Permite que o form possa ter custom functions na barra de menu 
		/// </summary>
		/// <param name="command">Comando</param>
		public virtual bool OnCommand(MyjalvoTraRibbon command) => false;

		public int ActiveCompany
		{
			get
			{
				// Returns 0 when no company is selected.
				if (Helper.company == null)
					return 0;
				else
					return Helper.company.Id;
			}
		}

		/// <summary>
		/// Preencher combobox com dados
		/// </summary>
		/// <param name="cmb"></param>
		/// <param name="dataTable"></param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		public static void SetComboSource(System.Windows.Forms.ComboBox cmb, DataTable dataTable, string displayMember = "Name", string valueMember = "Id")
		{
			// A new BindingContext gives each combo its own currency manager, so combos bound to
			// the same table do not move their selection together.
			cmb.BindingContext = new BindingContext();
			cmb.DisplayMember = displayMember;
			cmb.ValueMember = valueMember;
			cmb.DataSource = dataTable;
		}

		/// <summary>
		/// Preencher radDropDownList com dados e binda os eventos para rastrear mudanças.
		/// </summary>
		/// <param name="cmb"></param>
		/// <param name="dataTable"></param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		public static void SetComboSource(RadDropDownList cmb, DataTable dataTable, string displayMember = "Name", string valueMember = "Id")
		{
			cmb.BindingContext = new BindingContext();
			cmb.DisplayMember = displayMember;
			cmb.ValueMember = valueMember;
			cmb.DataSource = dataTable;

		}

		/// <summary>
		/// Preencher radDropDownList com dados e binda os eventos para rastrear mudanças.
		/// </summary>
		/// <param name="cmb"></param>
		/// <param name="list"></param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		public static void SetComboSource<T>(RadDropDownList cmb, List<T> list, string displayMember = "Name", string valueMember = "Id")
		{
			cmb.BindingContext = new BindingContext();
			cmb.DisplayMember = displayMember;
			cmb.ValueMember = valueMember;
			cmb.DataSource = list;
		}

		/// <summary>
		/// Metodo utilizado pra atribuir um DataTable como fonte de dados da combo de empresa.
		/// O Radprogram ou outra classe deve chamar esse metodo para preencher combo
		/// </summary>
		/// <param name="cmb">RadCompanyCombo</param>
		/// <param name="dt">DataTable das empresas</param>
		/// <param name="ShowCloseButton">Mostra o botão de limpar</param>
		public static void RadCompanyComboBoxSource(RadCompanyCombo cmb, DataTable dt, bool ShowCloseButton = false)
		{
			List<Company> cs = new List<Company>();
			foreach (DataRow row in dt.Rows)
			{
				// Each row must have Id and Name columns. Id must convert to int.
				cs.Add(new Company(1, Convert.ToInt32(row["Id"]), row["Name"].ToString(), true, ""));

			}

			CompanySearchControl rsc = new CompanySearchControl
			{
				ShowClearButton = ShowCloseButton,
				BorderStyle = BorderStyle.None,
				Companies = cs,
				customcombo = cmb

			};

			cmb.DropDownControl = rsc;
		}

		/// <summary>
		/// Remove o ouvinte de mudanças
		/// </summary>
		/// <param name="list"></param>
		public void RemoveHasChangeEvenFrom(IEnumerable<Control> list)
		{
			// Null lists and null entries are tolerated here, unlike in ListenHasChangesEvent,
			// because this is also reached on the close path with a possibly null list.
			if (list == null)
				return;

			foreach (Control c in list)
			{
				if (c == null)
					continue;

				// Each control is matched by the first type test that fits, then continue. The
				// order must match ListenHasChangesEvent so that each handler is removed from the
				// same event it was added to.
				if (c is TextBox) { ((TextBox)c).TextChanged -= new EventHandler(mdiChild_TextChanged); continue; }
				if (c is ComboBox) { ((ComboBox)c).SelectedIndexChanged -= new EventHandler(mdiChild_SelectedIndexChanged); continue; }
				if (c is CheckBox) { ((CheckBox)c).CheckedChanged -= new EventHandler(mdiChild_CheckedChanged); continue; }
				if (c is DateTimePicker) { ((DateTimePicker)c).ValueChanged -= new EventHandler(mdiChild_ValueChanged); continue; }
				if (c is RadAutoCompleteBox) { ((Control)(RadAutoCompleteBox)c).TextChanged -= new EventHandler(mdiChild_ValueChanged); continue; }
				if (c is RadCompanyCombo) { ((RadCompanyCombo)c).SelectedValueChanged -= MdiChild_SelectedValueChanged; continue; }
				if (c is iRadDropDownList) { ((RadDropDownList)(iRadDropDownList)c).SelectedValueChanged -= new EventHandler(mdiChild_ValueChanged); continue; }
				if (c is RadCheckBox) { ((RadToggleButton)(RadCheckBox)c).CheckStateChanged -= new EventHandler(mdiChild_CheckedChanged); continue; }
				if (c is RadDateTimePicker) { ((RadDateTimePicker)c).ValueChanged -= new EventHandler(mdiChild_ValueChanged); continue; }
				if (c is RadTextBox) { ((Control)(RadTextBox)c).TextChanged -= new EventHandler(mdiChild_TextChanged); continue; }
				if (c is RadMaskedEditBox) { ((Control)(RadMaskedEditBox)c).TextChanged -= new EventHandler(mdiChild_TextChanged); continue; }
			}
		}
		/// <summary>
		/// Método que possibilita verificar se existem mudanças ao fechar a janela atual.
		/// Combina com a método <see cref="FormClosing"/> e <see cref="HasChanges"/>
		/// </summary>
		/// <param name="list">Lista de controls que serão verificados caso ocorra alguma mudança.</param>
		protected void ListenHasChangesEvent(IEnumerable<Control> list)
		{
			// The list must not be null. A control that fits none of the types is not tracked.
			foreach (Control c in list)
			{
				if (c is TextBox) { ((TextBox)c).TextChanged += new EventHandler(mdiChild_TextChanged); continue; }
				if (c is ComboBox) { ((ComboBox)c).SelectedIndexChanged += new EventHandler(mdiChild_SelectedIndexChanged); continue; }
				if (c is CheckBox) { ((CheckBox)c).CheckedChanged += new EventHandler(mdiChild_CheckedChanged); continue; }
				if (c is DateTimePicker) { ((DateTimePicker)c).ValueChanged += new EventHandler(mdiChild_ValueChanged); continue; }
				// The autocomplete box is hooked through the base Control.TextChanged event.
				if (c is RadAutoCompleteBox) { ((Control)(RadAutoCompleteBox)c).TextChanged += new EventHandler(mdiChild_ValueChanged); continue; }
				if (c is RadCompanyCombo) { ((RadCompanyCombo)c).SelectedValueChanged += MdiChild_SelectedValueChanged; continue; }
				// iRadDropDownList controls are cast to RadDropDownList, so every implementer must
				// derive from it.
				if (c is iRadDropDownList) { ((RadDropDownList)(iRadDropDownList)c).SelectedValueChanged += new EventHandler(mdiChild_ValueChanged); continue; }
				if (c is RadCheckBox) { ((RadToggleButton)(RadCheckBox)c).CheckStateChanged += new EventHandler(mdiChild_CheckedChanged); continue; }
				if (c is RadDateTimePicker) { ((RadDateTimePicker)c).ValueChanged += new EventHandler(mdiChild_ValueChanged); continue; }
				if (c is RadTextBox) { ((Control)(RadTextBox)c).TextChanged += new EventHandler(mdiChild_TextChanged); continue; }
				if (c is RadMaskedEditBox) { ((Control)(RadMaskedEditBox)c).TextChanged += new EventHandler(mdiChild_TextChanged); continue; }
			}
		}

		/// <summary>
		/// Usado para o Listener <see cref="ListenHasChangesEvent"/> 
		/// <para> ultilizado por radcompanycombo </para>
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MdiChild_SelectedValueChanged(object sender, OldNewEventArgs<object> e) => HasChanges = true;
		/// <summary>
		/// Usado para o Listener <see cref="ListenHasChangesEvent"/> 
		/// <para> ultilizado por radtextEditor </para>
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextEditor_TextChanged(object sender, EventArgs e) => HasChanges = true;
		/// <summary>
		/// Usado para o Listener <see cref="ListenHasChangesEvent"/> 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mdiChild_ValueChanged(object sender, EventArgs e) => HasChanges = true;
		/// <summary>
		/// Usado para o Listener <see cref="ListenHasChangesEvent"/> 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mdiChild_CheckedChanged(object sender, EventArgs e) => HasChanges = true;
		/// <summary>
		/// Usado para o Listener <see cref="ListenHasChangesEvent"/> 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mdiChild_SelectedIndexChanged(object sender, EventArgs e) => HasChanges = true;
		/// <summary>
		/// Usado para o Listener <see cref="ListenHasChangesEvent"/> 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mdiChild_TextChanged(object sender, EventArgs e) => HasChanges = true;

		/// <summary>
		/// grid
		/// </summary>
		protected System.Windows.Forms.DataGridView CurrentGrid
		{
			get { return _currentGrid; }
			set
			{
				// Only CellDoubleClick is unhooked from the previous grid. The other handlers
				// added below stay on it.
				if (!object.ReferenceEquals(_currentGrid, value))
				{
					if (_currentGrid != null)
					{
						_currentGrid.CellDoubleClick -= new DataGridViewCellEventHandler(_currentGrid_CellDoubleClick);
					}
					_currentGrid = value;
					_currentGrid.CellDoubleClick += new DataGridViewCellEventHandler(_currentGrid_CellDoubleClick);
					_currentGrid.CellValueChanged += new DataGridViewCellEventHandler(_currentGrid_CellValueChanged);
					_currentGrid.DataSourceChanged += _currentGrid_DataSourceChanged;
					_currentGrid.RowsAdded += _currentGrid_RowsAdded;
					_currentGrid.RowsRemoved += _currentGrid_RowsRemoved;
					// This is called once by hand so the count label is right for data that was
					// already bound before the grid was attached here.
					_currentGrid_DataSourceChanged(null, null);

                    radStatusStrip1.Visible = true;

                }
			}
		}

		private void _currentGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			UpdateRowCount();
		}

		private void _currentGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			UpdateRowCount();
		}

		private void _currentGrid_DataSourceChanged(object sender, EventArgs e)
		{
			UpdateRowCount();
		}

		protected void UpdateRowCount()
		{
			// When the grid allows adding rows, its new-row placeholder is part of RowCount.
			// Example: 11 rows with AllowUserToAddRows shows "10 Rows".
			int rowCount = _currentGrid.RowCount;

			if (_currentGrid.AllowUserToAddRows)
			{
				rowCount -= 1;
			}
			radLabelElement1.Text = rowCount + " " + Translations.Translation.GetTranslation("Rows");
		}

		/// <summary>
		/// Seta haschanges como true quando algo mudar no grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _currentGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Header cells report RowIndex -1. Those are ignored so only data cells mark the form
			// changed.
			if (e.RowIndex < 0)
				return;

			HasChanges = true;

		}

		/// <summary>
		/// Quando for selecionar linha pegar a linha certa.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _currentGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			Helper.ReLogin();

			OnOpen();
		}

		/// <summary>
		/// Usado para pegar alteração de empresa da ribbon.
		/// </summary>
		public virtual void OnCompanyChanged()
		{
			// Closes only when CloseOnCompanyChange is explicitly true. RadProgram is still
			// notified after a close is requested.
			if (this.Program != null ? (this.Program.CloseOnCompanyChange.HasValue ? this.Program.CloseOnCompanyChange.Value : false) : false)
			{
				this.Close();
			}

			if (RadProgram != null)
				RadProgram.OnCompanyChanged();
		}


		/// <summary>
		/// Preferência do usuário de mostrar somente empresas ativas.
		/// </summary>
		public bool ShowOnlyActiveCompanies
		{
			get
			{
				using (RegEdit reg = new RegEdit())
				{
					return reg.ShowOnlyActiveCompanies;
				}
			}
		}

		public int DetailsPosition
		{
			get
			{
				using (RegEdit reg = new RegEdit())
				{
					return reg.DetailsPosition;
				}
			}
			set
			{
				using (RegEdit reg = new RegEdit())
				{
					reg.DetailsPosition = value;
				}
			}
		}

		/// <summary>
		/// Usado pra forms poder registrar um evento de show hide o group panel
		/// </summary>
		public virtual void OnShowGroupPanelClick() { }
		/// <summary>
		/// Usado pra forms poder registrar um evento de show hide o summary row
		/// </summary>
		public virtual void OnShowRowCountClick()
		{
			GridColumnLayout.ShowTotal = !GridColumnLayout.ShowTotal;
		}
		/// <summary>
		/// Usado pra forms poder registrar um evento de show hide o details
		/// </summary>
		public virtual void ShowDetails() { }
		/// <summary>
		/// Usado pra forms poder registrar um evento de troca de lado o details
		/// </summary>
		public virtual void ShowDetailsDock()
		{
			GridColumnLayout.ShowDetails = !GridColumnLayout.ShowDetails;
		}
		/// <summary>
		/// Usado pra forms poder registrar um evento de show details
		/// </summary>
		public virtual void ShowAllDetails() { }
		/// <summary>
		/// Usado por forms poder gravar posição do details view e utilizar no próximo load
		/// </summary>
		public virtual void ChangeDetailPosition() { }
		/// <summary>
		/// Usado por forms poder listar somente empresas ativas.
		/// </summary>
		public virtual void OnShowOnlyActiveCompaniesChanged() { }
		/// <summary>
		/// Evento para criar novo registro para forms que implementam
		/// </summary>
		public virtual void OnNew() { }

		/// <summary>
		/// Detectar mudança de tema na main
		/// </summary>
		/// <param name="theme">Nome do tema</param>
		public virtual void OnThemeChanged(string theme) { }
		/// <summary>
		/// Detecta se existe filtros ativos para os forms que implementam
		/// </summary>
		/// <param name="columnName">Column name</param>
		/// <param name="values">Filter values</param>
		public virtual void OnFiltering(string columnName, List<string> values) { }

		/// <summary>
		/// Evento para atualizar os dados dos forms que implementam
		/// </summary>
		public void OnRefresh() => OnRefresh(ipoRefreshReason.ByProgram);

		/// <summary>
		/// Evento para atualizar os dados dos forms que implementam
		/// </summary>
		public virtual void OnRefresh(ipoRefreshReason reason) { }
		/// <summary>
		/// Evento para atualizar os dados dos forms que implementam
		/// </summary>
		public virtual void OnRefresh(ipoRefreshReason reason, DateTime fromDate, DateTime? toDate)
		{
			OnRefresh(reason);
		}
		/// <summary>
		/// Evento para refresh listeners respond and refresh data.
		/// </summary>
		public virtual bool OnRefreshBySearchBox(string searchtext)
		{
			// Requires RadProgram to be set. Offline search refreshes with the Search reason.
			// Returns false in every case.
			OnRefresh(RadProgram.IsOfflineSearch ? ipoRefreshReason.OfflineSearch : ipoRefreshReason.ByProgram);
			return false;
		}
		public virtual bool OnSearchInCompany(string searchtext) => false;
		/// <summary>
		/// Evento para refresh Ribbon parameters
		/// </summary>

		public virtual void OnParameterSet(Rad3Parameter param) { }

		/// <summary>
		/// Evento para salvar os dados dos forms que implementam
		/// </summary>
		/// <returns>se salvar chama refresh nos grids</returns>
		public virtual bool OnSave()
		{
			return true;
		}

		/// <summary>
		/// The base ignores AllowRefresh. Subclasses that refresh after saving should override this
		/// overload.
		/// </summary>
		public virtual bool OnSave(bool AllowRefresh)
		{
			return OnSave();
		}

		/// <summary>
		/// Evento para editar os dados dos forms que implementam
		/// </summary>
		public virtual void OnOpen() { }
		/// <summary>
		/// Evento para printar os dados dos forms que implementam
		/// </summary>
		public virtual void OnPrintPreview() { }
		/// <summary>
		/// Evento para printar os dados dos forms que implementam
		/// </summary>
		public virtual void OnPrint() { }

		/// <summary>
		/// This hides Form.Close and is not an override. When the form is hosted in a DockWindow,
		/// the dock panel is closed instead of the form. Calls made through a Form reference still
		/// reach base.Close.
		/// </summary>
		public new void Close()
		{
			DockWindow panel = GetDocTarget();
			if (panel != null)
				panel.Close();
			else
				base.Close();
		}

		private void mdiChild_Load(object sender, EventArgs e)
		{
			// The status strip stays hidden until a grid is assigned to CurrentGrid.
			radStatusStrip1.Visible = false;

			// DesignMode is checked so the designer does not run login-dependent setup.
			if (!DesignMode)
			{
				MdiChildLoad();

				if (RadProgram != null)
				{
					if (!RadProgram.IsWindowsForm)
					{
						RadProgram.BindWidgets();
					}
					// A saved custom layout is applied only when it is not blank and the form
					// implements ISupportLayoutSerialize.
					if (!string.IsNullOrWhiteSpace(RadProgram.CustomLayout))
					{
						if (this is ISupportLayoutSerialize windowsForm)
						{
							windowsForm.SetLayoutData(RadProgram.CustomLayout);
						}
					}
				}
			}
		}

		/// <summary>
		/// Seta a propriedade com o registro correto do banco
		/// </summary>
		/// <param name="grid">Grid</param>
		protected virtual void SetColumnProperties(ref RadGridView grid)
		{
			if (grid == null || grid.Columns.Count == 0)
				return;

			// This requires Program to be set. A grid that is null or has no columns returns
			// before Program is read.
			int erpId = Program.ID;

			// Formatting rows for this program are used when they are global (OperatorId 0) or
			// belong to the current operator. Both kinds are applied in list order, so a later
			// entry for the same column and setting wins.
			List<MyjalvoTraColumnFormatting> ppcolumns = Helper.loginResult.ColumnFormattings
				.Where(x => x.jalvoTraID == erpId)
				.Where(x => x.OperatorId == 0 || x.OperatorId == Helper.WLOperatorID).ToList();

			foreach (MyjalvoTraColumnFormatting parameter in ppcolumns)
			{
				// Formatting for columns this grid does not have is skipped.
				if (grid.Columns[parameter.ColumnName] == null)
					continue;

				switch (parameter.FormattingID)
				{
					//Column width
					case 15:
						// The stored values are strings. int.Parse and bool.Parse throw on a
						// malformed value.
						grid.Columns[parameter.ColumnName].Width = int.Parse(parameter.ColumnValue);
						break;
					//Column visible
					case 16:
						grid.Columns[parameter.ColumnName].IsVisible = bool.Parse(parameter.ColumnValue);
						break;
					//Word wrap in column
					case 17:
						grid.Columns[parameter.ColumnName].WrapText = bool.Parse(parameter.ColumnValue);
						break;
				}
			}
		}

		/// <summary>
		/// Check for readonly form
		/// </summary>
		protected void MdiChildLoad()
		{
			ListenHasChangesEvent(Helper.GetControls(this));

			// Change listeners are attached to every control before read-only mode disables them.
			if (Helper.loginResult != null &&
				Helper.loginResult.UserLogin.ReadOnlyAccess)
			{
				SetReadOnly(true, Helper.GetControls(this));
			}
		}

		/// <summary>
		/// The search walks up at most 5 parent levels looking for a hosting DockWindow. It returns
		/// null for a free-floating form or one nested deeper than that.
		/// </summary>
		public DockWindow GetDocTarget()
		{
			Control c = Parent;
			int countlevel = 5;
			while (c != null && (countlevel > 0))
			{
				DockWindow panel = c as DockWindow;
				if (panel != null)
				{
					return panel;
				}
				c = c.Parent;
				countlevel--;
			}
			return null;
		}

		public override string Text
		{
			// When the form is docked, its title lives on the DockWindow tab, so both get and set
			// go to the panel.
			get
			{
				DockWindow panel = GetDocTarget();
				if (panel == null)
					return base.Text;
				else
					return panel.Text;
			}
			set
			{
				DockWindow panel = GetDocTarget();
				if (panel != null)
					panel.Text = value;
				else
					base.Text = value;
			}
		}

		public WindowPosition GetWindowPosition()
		{
			WindowPosition wp = null;

			if (program == null)
			{
				// A window without a program is stored with ID -1.
				wp = new WindowPosition(-1, Size, Location);
			}
			else
			{
				wp = new WindowPosition(program.ID, Size, Location);
			}

			wp.FormType = GetType().FullName;
			wp.CurrentRecord = SelectedRowId;
			return wp;
		}


		public virtual void TranslateNow()
		{
			// Translating the form rewrites control texts, and the TextChanged listeners set
			// HasChanges. The flag is saved before the translation and restored after it, so
			// translating alone never counts as an edit.
			bool changes = this.HasChanges;
		  TranslationsWinForm.FormTranslations.TranslateForm(this);
			this.HasChanges = changes;
		}


		/// <summary>
		/// ID atual do registro do database vai buscar no SelectedRow da row Selecionada
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CurrenRowID
		{
			get
			{
				// Reads the ID column of the bound row and returns 0 when there is no current
				// bound row. Assumes ID is an int column.
				if (CurrentRow != null)
					return (int)CurrentRow["ID"];
				else
					return 0;
			}
			set
			{
				// Moves the current cell to the first row whose ID matches. If no row matches, the
				// selection is left unchanged.
				foreach (DataGridViewRow r in _currentGrid.Rows)
				{
					if (r.DataBoundItem != null)
					{
						DataRow row = ((DataRowView)r.DataBoundItem).Row;
						if ((int)row["ID"] == value)
						{
							_currentGrid.CurrentCell = r.Cells[0];
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Pegar row a partir do index
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		protected DataRow GridRowFromIndex(int rowIndex)
		{
			if (rowIndex >= 0)
			{
				// Negative indexes return null. Unbound rows return null as well.
				DataRowView r = (DataRowView)CurrentGrid.Rows[rowIndex].DataBoundItem;
				if (r != null)
					return r.Row;
			}
			return null;
		}

		/// <summary>
		/// Retorna currentrow da grid com data bound items
		/// </summary>
		public DataRow CurrentRow
		{
			get
			{
				if (_currentGrid?.CurrentRow != null) {
					if (_currentGrid?.CurrentRow.DataBoundItem != null)
						return ((DataRowView)_currentGrid.CurrentRow.DataBoundItem).Row;
				}
				return null;
			}
		}

		/// <summary>
		/// Ribbon combobox value changed
		/// </summary>
		/// <param name="column"></param>
		/// <param name="newValue"></param>
		public virtual void OnRibbonComboValueChanged(string column, string newValue) { }


		/// <summary>
		/// Ask user if data should be saved
		/// </summary>
		/// <returns>Aborta fechamento da janela</returns>
		public virtual bool FormClosing()
		{
			// When CanAutoCloseForm is false, no close goes ahead, whether or not there are
			// unsaved changes.
			if (!CanAutoCloseForm)
			{
				return false;
			}

			// The question is asked only when there are unsaved edits and no save is in progress.
			// Yes saves with refresh disabled and keeps the window open if the save fails. No
			// closes without saving. Cancel keeps the window open. The return value means "may
			// close", so false aborts the close.
			if (!IsSaving && HasChanges && !Helper.loginResult.UserLogin.ReadOnlyAccess)
			{
				DialogResult drResult = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), ((Control)this).Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

				switch (drResult)
				{
					case DialogResult.Yes:
						if (!OnSave(false))
						{
							return false;
						}
						if (AutoRefreshParentOnClose)
							Helper.RefreshAllWindows(this);
						break;
					case DialogResult.No:
						break;
					case DialogResult.Cancel:
						return false;
				}
			}

			// The global search text is cleared only when the close goes ahead.
			RadMain.Instance.SearchText = string.Empty;
			return true;
		}

		/// <summary>
		/// Saves the window positions if normal windows state (specifically not on maximized window state)
		/// </summary>
		private void SaveWindowPosition()
		{
			// Position is saved only in Normal state, so maximized or minimized bounds never
			// overwrite the stored position.
			if (WindowState == FormWindowState.Normal)
				Helper.window_positions[PositionKey] = GetWindowPosition();
		}

		/// <summary>
		/// Desabilitar ao abrir o form
		/// </summary>
		/// <param name="bReadOnly"></param>
		public void SetReadOnly(bool bReadOnly)
		{
			SetReadOnly(bReadOnly, Helper.GetControls(this));
		}

		public void SetReadOnly(bool bReadOnly, IEnumerable<Control> Controls)
		{
			if (RadProgram != null)
				RadProgram.ReadOnly = bReadOnly;

			// Passing false only clears RadProgram.ReadOnly. It does not re-enable controls that
			// an earlier call disabled.
			if (!bReadOnly)
				return;

			int ctrlCount = Controls.Count();


			foreach (Control c in Controls)
			{

				// Containers, panels, labels and scroll bars are skipped so they stay enabled and
				// their children stay scrollable and readable. Grids are set read-only instead of
				// disabled, so they can still be browsed.
				if (c is RadPageView || c is RadPageViewPage || c is RadDock || c is DocumentContainer || c is RadPageViewPage || c is DocumentTabStrip || c is DocumentWindow || c is System.Windows.Forms.Panel || c is RadTableEdit || c is RadScrollablePanel || c is RadDetailView || c is RadDetailViewItem || c is RadVScrollBar || c is RadHScrollBar || c is RadPanel || c is RadLabel || c is System.Windows.Forms.Label || c is RadGroupBox)
				{
					continue;
				}

				if (c is RadGridView) { (c as RadGridView).ReadOnly = bReadOnly; continue; }
				if (c is DataGridView) { (c as DataGridView).ReadOnly = bReadOnly; continue; }


				if (((c is RadButton) || (c is Button)) && c.Name.ToLower() == "btncancel" || c.Name.ToLower() == "btnclose")
					continue;

				c.Enabled = !bReadOnly;
			}
		}

		/// <summary>
		/// Form closed: informar para radmain que dados não devem ser chamados novamente
		/// </summary>
		internal void CallFormCloseEvent()
		{
			// If collecting controls fails, controls stays null and RemoveHasChangeEvenFrom
			// returns at once. The form is still marked closed and OnFormClosed still runs.
			IEnumerable<Control> controls = null;
			try
			{
				controls = Helper.GetControls(this);
			}
			catch { }
			RemoveHasChangeEvenFrom(controls);

			_isFormClosed = true;
			OnFormClosed();
		}

		/// <summary>
		/// Aviso de janela fechada
		/// </summary>
		public virtual void OnFormClosed() { }

		private void mdiChild_Shown(object sender, EventArgs e)
		{
			if (DesignMode)
				return;

		}

		/// <summary>
		/// Aceita arquivos arrastados para a janela quando o form suporta drag and drop
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mdiChild_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
					// Only the first dropped path is checked for existence. The copy effect is
					// offered only when SupportFilesDrop is true, and AllowDrop must also be on.
					// Exceptions are swallowed so a bad drag payload cannot break the drag.
					if (!File.Exists(fileNames[0]))
						return;

					if (SupportFilesDrop)
						e.Effect = DragDropEffects.Copy;
				}
			}
			catch (Exception) { }
		}

		public virtual bool NeedRefresh { get; set; }

		/// <summary>
		/// Para forms que são utilizados em pre management
		/// </summary>
		public bool CanAutoCloseForm
		{
			get { return canAutoCloseForm; }
			set { canAutoCloseForm = value; }
		}

		/// <summary>
		/// Para forms que são utilizados em pre management
		/// </summary>
		public bool CloseOnSave
		{
			get; set;
		}



		/// <summary>
		/// Quando houver um drop de um ou mais arquivos na janela atual irá chamar esse evento.
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param> 
		public virtual void mdiChild_DragDrop(object sender, DragEventArgs e)
		{
			// The drop handler does not check SupportFilesDrop. It relies on DragEnter offering no
			// effect when drops are not supported.
			string[] arrFileNames = (string[])e.Data.GetData(DataFormats.FileDrop);

			// The attachment was dropped directly on the form,
			// meaning that no Order did yet exists.
			// Thus, we need to create a new Order
			if (SelectedRowId <= 0)
			{
				// Temporarily disable closing of the from while saving so that
				// we don't remove the parent Order-edit-dialog
				try
				{
					// While this save runs, CanAutoCloseForm is false, so FormClosing returns
					// false and the window cannot close under the drop. The finally block puts it
					// back to true even if OnSave throws.
					CanAutoCloseForm = false;
					OnSave();
				}
				finally
				{
					CanAutoCloseForm = true;
				}
			}

			// Does the order exist?
			if (SelectedRowId > 0)
			{
				if (RadMain.Instance != null)
				{
					// the program will call addAttachedFile when attacheFileid!=null
					RadMain.Instance.attachedFileHost1.CurrentRecordId = AttachedFileId.Empty;
					// The record id is first reset to Empty and only then set to the real id. This
					// makes the host see a change even when the new id equals the previous one, so
					// it always gets a fresh assignment before the files are added.
					RadMain.Instance.attachedFileHost1.CurrentRecordId = RadProgram.GetAttachedFileId();
				}

				//Attach the file(s) to the Order
				foreach (string p in arrFileNames)
				{
					Helper.AddFile(p);

				}
			}

		}
		private void OK_Click(object sender, EventArgs e)
		{
			if (OnSave())
			{
				// DialogResult is set only when the save succeeds, so a failed save leaves the
				// dialog open.
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Helper.RefreshAllWindows(this);
			}
		}

		public virtual void SaveAndClose()
		{
			if (OnSave())
			{
				// The window closes before the other windows are refreshed.
				Close();
				Helper.RefreshAllWindows(this);
			}
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		public void mdiChild_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+S accepts other modifiers too (Ctrl+Shift+S also saves). Ctrl+N and Ctrl+P
			// below require Ctrl alone.
			if (e.KeyCode == Keys.S && (e.Modifiers & Keys.Control) == Keys.Control)
			{
				e.Handled = true;
				if (OnSave())
				{
					// When CloseOnSave is set, the window closes before DialogResult is set and
					// the other windows are refreshed.
					if (CloseOnSave)
					{
						Close();
					}
					DialogResult = System.Windows.Forms.DialogResult.OK;

					if (AutoRefreshParentOnClose)
						Helper.RefreshAllWindows(this);
				}
			}
			else if (e.KeyCode == Keys.F5)
			{
				// Holding F5 repeats KeyDown. The flag allows one refresh per press, and
				// mdiChild_KeyUp clears it when F5 is released.
				e.Handled = true;
				//Verifica se está segurando o F5 para evitar várias renovações
				if (IsF5LongPressed)
					return;

				IsF5LongPressed = true;
				OnRefresh(ipoRefreshReason.ByRefreshClick);
			}
			else if (e.KeyCode == Keys.N && e.Modifiers == Keys.Control)
			{
				e.Handled = true;
				OnNew();
			}
			else if (e.KeyCode == Keys.P && e.Modifiers == Keys.Control)
			{
				e.Handled = true;
				OnPrint();
			}
		}

		public void mdiChild_KeyDown_Input(object sender, System.Windows.Input.KeyEventArgs e)
		{

			bool ctrlDown = e.KeyboardDevice.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(System.Windows.Input.Key.RightCtrl);

			if (e.Key == System.Windows.Input.Key.S & ctrlDown)
			{
				e.Handled = true;
				bool save = OnSave();
				if (save)
				{
					if (CloseOnSave)
					{
						Close();
					}
					DialogResult = System.Windows.Forms.DialogResult.OK;
					if (AutoRefreshParentOnClose) Helper.RefreshAllWindows(this);
				}
			}
			else if (e.Key == System.Windows.Input.Key.F5)
			{
				// Same single-refresh-per-press rule as the WinForms handler. The flag is shared
				// with it and cleared only by the WinForms KeyUp.
				e.Handled = true;
				//Verifica se está segurando o F5 para evitar várias renovações
				if (IsF5LongPressed)
					return;

				IsF5LongPressed = true;
				OnRefresh(ipoRefreshReason.ByRefreshClick);
			}
			else if (e.Key == System.Windows.Input.Key.N & ctrlDown)
			{
				e.Handled = true;
				OnNew();
			}
			else if (e.Key == System.Windows.Input.Key.P & ctrlDown)
			{
				e.Handled = true;
				OnPrint();
			}
		}

		private void mdiChild_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5)
			{
				IsF5LongPressed = false;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{			
			// Shared shortcut handling runs first. Only keys it does not consume reach the base
			// form and the KeyDown handlers.
			if (Helper.ProcessCmdKey(ref msg, ModifierKeys, ActiveControl))
				return true;
			else
				return base.ProcessCmdKey(ref msg, keyData);
		}

		private void mdiChild_Activated(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Liga o filtro na grid
		/// </summary>
		/// <param name="bEnableNullable"></param>
		public virtual void EnableFiltering(bool? bEnableNullable = null)
		{
			if (RadGrid == null)
				return;

			// A null argument toggles the current state. Otherwise the given value is applied. The
			// same rule holds for ShowGroupPanel and EnableRowCount.
			bool bEnableFiltering = bEnableNullable ?? !RadGrid.EnableFiltering;

			RadGrid.ShowFilteringRow = bEnableFiltering;
			RadGrid.EnableFiltering = bEnableFiltering;

			GridViewTemplate tmpl = RadGrid.MasterTemplate;
			// Only the first child template at each level is followed, so sibling templates beyond
			// index 0 keep their filtering setting.
			while (tmpl != null)
			{
				tmpl.EnableFiltering = bEnableFiltering;

				if (tmpl.Templates.Count > 0)
					tmpl = tmpl.Templates[0];
				else
					tmpl = null;
			}
		}

		internal virtual void ShowGroupPanel(bool? bEnableNullable = null)
		{
			OnShowGroupPanelClick();

			if (RadGrid == null)
				return;

			bool bEnableGroup = bEnableNullable ?? !RadGrid.ShowGroupPanel;

			RadGrid.ShowGroupPanel = bEnableGroup;
		}

		internal virtual void Collapse()
		{
			if (RadGrid != null)
			{
				RadGrid.MasterTemplate.CollapseAll();
				RadGrid.MasterTemplate.CollapseAllGroups();
			}
		}

		internal virtual void EnableRowCount(bool? bEnableNullable = null)
		{
			OnShowRowCountClick();

			if (RadGrid == null)
				return;

			// With a null argument this is read before the removal below, so the current state is
			// toggled.
			bool bEnable = bEnableNullable ?? RadGrid.SummaryRowsTop.Count() <= 0;

			// Remove
			for (int i = RadGrid.SummaryRowsTop.Count - 1; i >= 0; i--)
			{
				RadGrid.SummaryRowsTop.RemoveAt(i);
			}

			if (bEnable)
			{
				// The count summary goes on the first visible, ungrouped column other than ID
				// (compared case-insensitively), and only there, because of the break.
				foreach (GridViewColumn column in RadGrid.Columns)
					if (column.IsVisible && !column.IsGrouped && string.Compare(column.Name, "ID", true) != 0)
					{
						//Aggregate. 
						CustomSummaryItem summaryItem = new CustomSummaryItem(column.Name, "", GridAggregateFunction.Count);
						GridViewSummaryRowItem rows = new GridViewSummaryRowItem();

						rows.Add(summaryItem);

						RadGrid.SummaryRowsTop.Add(rows);

						// The summary row is pinned to the top. This assumes the row just added is
						// the first summary row in the view.
						RadGrid.MasterView.SummaryRows[0].PinPosition = PinnedRowPosition.Top;

						break;
					}
			}

			// Sum items are added after the count row, so they join the same top summary row when
			// one exists.
			HandleSumSummaryRows();

		}

		public virtual void RadFilterFilterChanged(object sender, StateChangedEventArgs args)
		{

		}

		public virtual void DetailsViewDisplaying()
		{

		}

		public virtual void DetailsViewDisplayed()
		{

		}

		public virtual Control GetCustomToolWindowContent()
		{
			return null;
		}

		public virtual void Expand()
		{
			if (RadGrid != null)
			{
				RadGrid.MasterTemplate.ExpandAll();
				RadGrid.MasterTemplate.ExpandAllGroups();
			}
		}

		private void mdiChild_Enter(object sender, EventArgs e)
		{
			// Informa que esta é a janela ativa
			if (RadProgram != null)
				RadMain.Instance.SetActiveWindow(RadProgram.MdiChild);
		}

		internal void AfterFirstLoad()
		{
		}

		private void HandleSumSummaryRows()
		{
			// Sum summaries apply only to the program with ID 67, and only to a column named
			// "Sum".
			if (program != null && program.ID == 67)
			{
				HandleSumSummaryRows("Sum");
			}
		}
		private void HandleSumSummaryRows(params string[] columnNames)
		{
			if (RadGrid == null || columnNames == null)
				return;

			foreach (string columnName in columnNames)
			{
				if (!RadGrid.Columns.Contains(columnName) || !RadGrid.Columns[columnName].IsVisible)
				{
					continue;
				}
				var itemToAdd = new Classes.CustomSumSummaryItem(columnName, "", GridAggregateFunction.None);
				// When a top summary row exists, the sum item is appended to the first one.
				// Otherwise a new row is created. Hidden or missing columns are skipped.
				if (RadGrid.SummaryRowsTop.Count > 0)
				{
					RadGrid.SummaryRowsTop[0].Add(itemToAdd);
				}
				else
				{
					GridViewSummaryRowItem rows = new GridViewSummaryRowItem();

					rows.Add(itemToAdd);

					RadGrid.SummaryRowsTop.Add(rows);
				}
			}
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}


			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			radStatusStrip1 = new RadStatusStrip();
			radLabelElement1 = new RadLabelElement();
			((ISupportInitialize)(radStatusStrip1)).BeginInit();
			((ISupportInitialize)this).BeginInit();
			SuspendLayout();
			// 
			// radStatusStrip1
			// 
			this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radLabelElement1});
			this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
			this.radStatusStrip1.Name = "radStatusStrip1";
			this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
			this.radStatusStrip1.TabIndex = 13;
			this.radStatusStrip1.Text = "radStatusStrip1";
			// 
			// radLabelElement1
			// 
			this.radLabelElement1.Name = "radLabelElement1";
			this.radStatusStrip1.SetSpring(this.radLabelElement1, false);
			this.radLabelElement1.Text = "";
			this.radLabelElement1.TextWrap = true;
			// 
			// mdiChild
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(477, 320);
			this.Controls.Add(this.radStatusStrip1);
			this.KeyPreview = true;
			this.Name = "mdiChild";
			// 
			// 
			// 
			this.RootElement.ApplyShapeToControl = true;
			this.Text = "mdiChild";
			this.Activated += new System.EventHandler(this.mdiChild_Activated);
			this.Load += new System.EventHandler(this.mdiChild_Load);
			this.Shown += new System.EventHandler(this.mdiChild_Shown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.mdiChild_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.mdiChild_DragEnter);
			this.Enter += new System.EventHandler(this.mdiChild_Enter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mdiChild_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.mdiChild_KeyUp);
			((ISupportInitialize)(this.radStatusStrip1)).EndInit();
			((ISupportInitialize)this).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
