/*
 * A plain settable data holder for one program's id, name and related start and refresh settings.
 */
namespace WpfControls {
	public class ProgramDefinition {
		public int ProgramId { get; set; }
		public string ProgramName { get; set; }
		public int? ExtensionStartNo { get; set; }
		public bool PressKeyToRefresh { get; set; }
		public int? DefaultStartDateForm { get; set; }
	}
}
