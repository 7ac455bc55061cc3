/*
 * Draws and edits the PBX designer canvas. On each paint, Event_PanelsPaint draws a preview link
 * from FocusedButton to the mouse, then connection curves for every component through Drawline,
 * then the on-screen components with their visible buttons and MultiDDI combos, and finally the
 * rubber-band selection, which also updates IsSelected. The drawing methods share the pen
 * currentDrawlinePen, the endpoint fields pStart and pEnd, the reusable button pbtn, and the
 * scroll offsets HscrlVal and VscrlVal, so they must run on the UI thread during one paint. The
 * Delete key runs through DeleteComponent, which moves an item to the unused list and then calls
 * RemovePbxComp to delete its dataset rows and clear the links that point to it.
 */
using DLLUctlNew;
using jalvoTra;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using ThreadSafeHandler;

namespace VirtualPBXNew
{
	public abstract partial class VpbxStart : jalvoTra.mdiChild
	{

		/// <summary>
		/// Picks the sides of both components and draws a cubic Bézier between them. Example with
		/// no scroll: a source at X=100 with width 120 and a target at X=400 with width 100. The
		/// source centre 160 is less than the target's right edge 500, so the start is (220, button
		/// middle) and ctrl1 is (270, ...). The source's right edge 220 is less than 400, so the
		/// end is (400, target top+7) and ctrl2 is (350, ...), which gives an S-shaped curve.
		/// </summary>
		internal void Drawline(PBXButtonNAS DrawFromCtl, PBXComponentNAS DrawToUctl, System.Drawing.Color PenColor, int VscrlVal, int HscrlVal, PaintEventArgs e)
		{
			// The pen is a shared field, so this colour lasts until the next caller changes it.
			currentDrawlinePen.Color = PenColor;
			System.Drawing.Point pCtrl1 = new System.Drawing.Point();
			System.Drawing.Point pCtrl2 = new System.Drawing.Point();
			PBXComponentNAS prnt = (PBXComponentNAS)DrawFromCtl.Parent;
			// This is the horizontal distance of each control point from its endpoint. A larger
			// value gives wider loops.
			int gap = 50;
			// When the source centre lies left of the target's right edge, the line leaves from
			// the source's right side. At first the end is the target's right edge with the
			// control point pushed right, which makes a loop around the target.
			if (prnt.Location.X - HscrlVal + prnt.Width / 2d < DrawToUctl.Location.X - HscrlVal + DrawToUctl.Width)
			{
				pStart.X = prnt.Location.X - HscrlVal + prnt.Width;
				pStart.Y = (int)Math.Round(DrawFromCtl.Location.Y - VscrlVal + DrawFromCtl.Height / 2d);
				pCtrl1.X = pStart.X + gap;
				pCtrl1.Y = pStart.Y;

				pEnd.X = DrawToUctl.Location.X - HscrlVal + DrawToUctl.Width;
				pEnd.Y = DrawToUctl.Location.Y - VscrlVal + 7;
				pCtrl2.X = pEnd.X + gap;
				pCtrl2.Y = pEnd.Y;

				// The source lies wholly left of the target, so the end moves to the target's left
				// edge and its control point points left.
				if (prnt.Location.X - HscrlVal + prnt.Width < DrawToUctl.Location.X - HscrlVal)
				{
					pStart.X = prnt.Location.X - HscrlVal + prnt.Width;
					pStart.Y = (int)Math.Round(DrawFromCtl.Location.Y - VscrlVal + DrawFromCtl.Height / 2d);
					pCtrl1.X = pStart.X + gap;
					pCtrl1.Y = pStart.Y;

					pEnd.X = DrawToUctl.Location.X - HscrlVal;
					pEnd.Y = DrawToUctl.Location.Y - VscrlVal + 7;
					pCtrl2.X = pEnd.X - gap;
					pCtrl2.Y = pEnd.Y;
				}
			}
			else
			{
				// Otherwise the line leaves from the source's left edge and curves left.
				pStart.X = prnt.Location.X - HscrlVal;
				pStart.Y = (int)Math.Round(DrawFromCtl.Location.Y - VscrlVal + DrawFromCtl.Height / 2d);
				pCtrl1.X = pStart.X - gap;
				pCtrl1.Y = pStart.Y;

				pEnd.X = DrawToUctl.Location.X - HscrlVal + DrawToUctl.Width;
				pEnd.Y = DrawToUctl.Location.Y - VscrlVal + 7;
				pCtrl2.X = pEnd.X + gap;
				pCtrl2.Y = pEnd.Y;

				if (prnt.Location.X - HscrlVal < DrawToUctl.Location.X - HscrlVal)
				{
					pStart.X = prnt.Location.X - HscrlVal;
					pStart.Y = (int)Math.Round(DrawFromCtl.Location.Y - VscrlVal + DrawFromCtl.Height / 2d);
					pCtrl1.X = pStart.X - gap;
					pCtrl1.Y = pStart.Y;

					pEnd.X = DrawToUctl.Location.X - HscrlVal + DrawToUctl.Width;
					pEnd.Y = DrawToUctl.Location.Y - VscrlVal + 7;
					pCtrl2.X = pEnd.X - gap;
					pCtrl2.Y = pEnd.Y;
				}
			}

			// The name and selection overrides replace PenColor. Because IsSelected is checked
			// after the name checks, Chocolate wins over Khaki and Gray.
			if (DrawFromCtl != null)
			{
				if (DrawFromCtl.Name == "DDIOverflow")
				{
					currentDrawlinePen.Color = Color.Khaki;
				}
				if (DrawFromCtl.Name == "PageGroupMember")
				{
					currentDrawlinePen.Color = Color.Gray;
				}
				if (DrawFromCtl.IsSelected)
				{
					currentDrawlinePen.Color = Color.Chocolate;
				}
			}
			else if (DrawToUctl.Equals(prnt.lblDescriptionTag))
			{
				currentDrawlinePen.Color = Color.Red;
			}
			else
			{
				currentDrawlinePen.Color = Color.Pink;
			}


			e.Graphics.DrawBezier(currentDrawlinePen, pStart, pCtrl1, pCtrl2, pEnd);

		}

		/// <summary>
		/// Treats the component's first child control as its MultiDDI combo. It places the combo 20
		/// px below the given button location, corrected for scroll, makes it 4 px narrower than
		/// the component, and adds it to activePanel so it shows above the painted canvas.
		/// </summary>
		internal void AddComboToPbxComponent(System.Drawing.Point location, PBXComponentNAS pbxCmp)
		{
			if (pbxCmp.Controls.Count > 0)
			{
				MultiDDINAS mlDDI = (MultiDDINAS)pbxCmp.Controls[0];

				mlDDI.Location = new System.Drawing.Point(location.X - HscrlVal, location.Y - VscrlVal + 20);
				mlDDI.Width = pbxCmp.Width - 4;
				mlDDI.BackColor = System.Drawing.Color.CadetBlue;
				this.activePanel.Controls.Add(pbxCmp.Controls[0]);

			}
		}

		/// <summary>
		/// Draws the drag rectangle with a translucent fill, then replaces the whole selection.
		/// Every component is deselected, and only those near the viewport whose MainRectangle
		/// intersects the rectangle are selected again.
		/// </summary>
		internal void DrawSelectionRectangle(PaintEventArgs e)
		{
			Rectangle SelectionRect = this.GetRectangle();
			e.Graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), SelectionRect);
			e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(25, 100, 149, 237)), SelectionRect);


			// Keeps components whose bottom edge lies between 150 px above the scroll offset and
			// one panel height plus their own height below it.
			List<PBXComponentNAS> OnlyScreenComponentLst =
				(from p in CreatedPbxControls
				 where p.Location.Y + p.Height >= (VscrlVal - 150) & p.Location.Y + p.Height <= VscrlVal + this.Height + p.Height
				 select p).OrderBy(m => m.IsSelected).ToList<PBXComponentNAS>();

			List<PBXComponentNAS> intersectingRectangle = OnlyScreenComponentLst.Where(p => p.MainRectangle.IntersectsWith(SelectionRect)).ToList();

			if (intersectingRectangle.Count > 0)
			{
				foreach (PBXComponentNAS pbxComp in CreatedPbxControls)
					pbxComp.IsSelected = false;

				foreach (PBXComponentNAS p in intersectingRectangle)
					p.IsSelected = true;
			}
			else
			{
				foreach (PBXComponentNAS pbxComp in CreatedPbxControls)
					pbxComp.IsSelected = false;
			}
		}

		/// <summary>
		/// Turns the drag from MouseOffset to MouseCurrent into a rectangle with positive size.
		/// Example: offset (200,50) and current (120,90) take the third branch, which gives X=120,
		/// Y=50, width 80, height 40.
		/// </summary>
		internal Rectangle GetRectangle()
		{
			Rectangle Rect = new Rectangle();
			if (MouseOffset.Y < MouseCurrent.Y & MouseCurrent.X > MouseOffset.X) //1 quadrante
			{
				Rect = new Rectangle(MouseOffset.X, MouseOffset.Y, MouseCurrent.X - MouseOffset.X, MouseCurrent.Y - MouseOffset.Y);
			}
			else if (MouseOffset.Y > MouseCurrent.Y & MouseCurrent.X > MouseOffset.X) // 3 quadrante
			{
				Rect = new Rectangle(MouseOffset.X, MouseCurrent.Y, MouseCurrent.X - MouseOffset.X, MouseOffset.Y - MouseCurrent.Y);
			}
			else if (MouseOffset.Y < MouseCurrent.Y & MouseCurrent.X < MouseOffset.X) // 2 quadrante
			{
				Rect = new Rectangle(MouseCurrent.X, MouseOffset.Y, MouseOffset.X - MouseCurrent.X, MouseCurrent.Y - MouseOffset.Y);
			}
			else
				Rect = new Rectangle(MouseCurrent.X, MouseCurrent.Y, MouseOffset.X - MouseCurrent.X, MouseOffset.Y - MouseCurrent.Y); // 4 quadrante  
			return Rect;
		}

		/// <summary>
		/// Paint handler for the active panel. It also rewrites button locations and component
		/// heights, so layout follows whatever was last painted.
		/// </summary>
		internal void Event_PanelsPaint(object sender, PaintEventArgs e)
		{
			if (this.activePanel == null)
				return;

			if (FocusedButton != null)
			{
				// Only the first Bézier point differs from the mouse position, so this preview
				// link is drawn as a straight line from the button's right edge to the cursor.
				PointF pAxe1 = new PointF(FocusedButton.Location.X - HscrlVal + FocusedButton.Width, FocusedButton.Location.Y - VscrlVal + 7);
				PointF pAxe2 = new PointF(MouseCurrent.X, MouseCurrent.Y);
				PointF pAxe3 = new PointF(MouseCurrent.X, MouseCurrent.Y);
				PointF pAxe4 = new PointF(MouseCurrent.X, MouseCurrent.Y);
				currentDrawlinePen.Color = Color.LightSteelBlue;
				e.Graphics.DrawBezier(currentDrawlinePen, pAxe1, pAxe2, pAxe3, pAxe4);
			}

			if (CreatedPbxControls != null & CreatedPbxControls.Count > 0)
			{

				// These are the selected components. Outgoing lines that end at one of them are
				// coloured green below.
				List<PBXComponentNAS> selectedcmp = CreatedPbxControls.Where(p => p.IsSelected).ToList();
				ThreadSafeList<PBXComponentNAS> orderedComponentLst = new ThreadSafeList<PBXComponentNAS>();
				// Sorting on IsSelected puts unselected components first, so the lines of selected
				// components are drawn last and appear on top.
				orderedComponentLst.AddRange((from p in CreatedPbxControls
											  orderby p.IsSelected
											  select p).ToList());

				List<PBXComponentNAS> ComponentNoIncludedInDrawingProccedure;
				//Anslutningslinjerna;

				if (orderedComponentLst != null)
				{
					// Connection lines are drawn for all components, not only those on screen, so
					// a line into the viewport from a component outside it is still shown.
					for (int i = 0; i <= orderedComponentLst.Count - 1; i++)
					{
						if (orderedComponentLst[i].lblDescriptionTag != null)
						{
							// The shared pbtn is re-parented to the component and placed 18 px
							// below its top so that Drawline can start the tag line there.
							// Drawline may still change the colour passed here if pbtn is
							// selected.
							pbtn.Tag = orderedComponentLst[i].lblDescriptionTag;
							pbtn.Parent = orderedComponentLst[i];
							pbtn.Location = new System.Drawing.Point(orderedComponentLst[i].Location.X, orderedComponentLst[i].Location.Y + 18);
							this.Drawline(pbtn, (PBXComponentNAS)orderedComponentLst[i].lblDescriptionTag, Color.Red, VscrlVal, HscrlVal, e);
						}
						if (orderedComponentLst[i].DUALtag != null)
						{
							pbtn.Tag = orderedComponentLst[i].DUALtag;
							pbtn.Parent = orderedComponentLst[i];
							pbtn.Location = new System.Drawing.Point(orderedComponentLst[i].Location.X, orderedComponentLst[i].Location.Y + 18);
							this.Drawline(pbtn, (PBXComponentNAS)orderedComponentLst[i].DUALtag, Color.Pink, VscrlVal, HscrlVal, e);
						}

						// The call-forward line is drawn only while the component has a scheduled
						// action.
						if (orderedComponentLst[i].CFWDtag != null && orderedComponentLst[i].HasScheduledAction)
						{
							pbtn.Tag = orderedComponentLst[i].CFWDtag;
							pbtn.Parent = orderedComponentLst[i];
							pbtn.Location = new System.Drawing.Point(orderedComponentLst[i].Location.X, orderedComponentLst[i].Location.Y + 18);
							this.Drawline(pbtn, (PBXComponentNAS)orderedComponentLst[i].CFWDtag, Color.DarkOrange, VscrlVal, HscrlVal, e);
						}
						if (orderedComponentLst[i].Buttons != null)
						{
							// Only visible buttons take a slot, so hidden buttons leave no gap.
							// Slot n sits at component Y + defaultbuttonsize + n*17. For example,
							// the third visible button is at Y + defaultbuttonsize + 51.
							int counter = 1;
							List<PBXButtonNAS> visibleButtons = orderedComponentLst[i].Buttons.Where(b => b.IsVisible).ToList();
							if (visibleButtons != null)
							{
								for (int z = 0; z <= visibleButtons.Count - 1; z++)
								{
									visibleButtons[z].Location.X = orderedComponentLst[i].Location.X + 2;
									visibleButtons[z].Location.Y = orderedComponentLst[i].Location.Y + defaultbuttonsize + counter * 17;
									counter++;
									if (visibleButtons[z].Tag != null)
									{
										{
											PBXComponentNAS drawToCmp = (PBXComponentNAS)visibleButtons[z].Tag;
											// Later checks override earlier ones. The order is:
											// default, target selected, source component selected,
											// button name, and finally the button's own selection.
											Color lineColor = System.Drawing.Color.LightSteelBlue;

											if (selectedcmp.IndexOf(drawToCmp) >= 0)
											{
												lineColor = System.Drawing.Color.Green;
											}
											if (orderedComponentLst[i].IsSelected)
											{
												lineColor = System.Drawing.Color.Blue;
											}
											if (visibleButtons[z].Name == "DDIOverflow")
											{
												lineColor = Color.Khaki;
											}
											if (visibleButtons[z].Name == "PageGroupMember")
											{
												lineColor = Color.Gray;
											}
											if (visibleButtons[z].IsSelected)
											{
												lineColor = Color.Chocolate;
											}

											Drawline(visibleButtons[z], drawToCmp, lineColor, VscrlVal, HscrlVal, e);
										}
									}
								}
							}

						}
					}
				}

				//Components list;

				List<PBXComponentNAS> OnlyScreenComponentLst = (from p in CreatedPbxControls
																where p.Location.Y + p.Height >= (VscrlVal - 150) & p.Location.Y + p.Height <= VscrlVal + this.Height + p.Height
																orderby p.IsSelected
																select p).ToList<PBXComponentNAS>();

				// MultiDDI

				ComponentNoIncludedInDrawingProccedure = (from p in CreatedPbxControls
														  where p.Controls.Count > 0 & OnlyScreenComponentLst.IndexOf(p) < 0
														  select p).ToList<PBXComponentNAS>();

				// Combos of components that have scrolled out of the band are taken off the panel.
				// AddComboToPbxComponent places them again once the component is painted on
				// screen.
				foreach (PBXComponentNAS cmp in ComponentNoIncludedInDrawingProccedure)
				{
					foreach (Control mlddi in activePanel.Controls)
					{
						if (cmp.Controls[0] == mlddi)
						{
							activePanel.Controls.Remove(mlddi);
						}
					}
				}

				// Removing FocusedComp and then inserting it at Count appends it, so it is painted
				// last and on top. It is appended even when it was not in the on-screen list.
				if (FocusedComp != null)
				{
					OnlyScreenComponentLst.Remove(FocusedComp);
					OnlyScreenComponentLst.Insert(OnlyScreenComponentLst.Count, FocusedComp);
				}

				if (OnlyScreenComponentLst != null)
				{
					for (int i = 0; i <= OnlyScreenComponentLst.Count - 1; i++)
					{

						if (OnlyScreenComponentLst[i].Controls.Count > 0)
						{
							// A component with a combo grows to fit it: 32 for the header, plus
							// defaultbuttonsize per visible button, plus the combo's height, plus
							// 8. With two visible buttons and a combo 21 high, the height is 32 +
							// 2*defaultbuttonsize + 29.
							OnlyScreenComponentLst[i].Height = 32 + OnlyScreenComponentLst[i].Buttons.Where(b => b.IsVisible).Count() * defaultbuttonsize + OnlyScreenComponentLst[i].Controls[0].Height + 8;
						}

						// The component body is drawn before its buttons so the buttons appear
						// over it.
						OnlyScreenComponentLst[i].Draw(e.Graphics, VscrlVal, HscrlVal);

						if (OnlyScreenComponentLst[i].Buttons != null)
						{
							int counter = 1;
							List<PBXButtonNAS> visibleButtons = OnlyScreenComponentLst[i].Buttons.Where(b => b.IsVisible).ToList();
							if (visibleButtons != null)
							{
								for (int z = 0; z <= visibleButtons.Count - 1; z++)
								{
									visibleButtons[z].Location.X = OnlyScreenComponentLst[i].Location.X + 2;
									visibleButtons[z].Location.Y = OnlyScreenComponentLst[i].Location.Y + defaultbuttonsize + counter * 17;


									visibleButtons[z].Draw(e.Graphics, VscrlVal, HscrlVal);

									counter++;

									//Sätt DDI lista i komponenten "multiDDI"
									if (OnlyScreenComponentLst[i].Controls.Count > 0)
									{
										// The combo is placed only once per component, just under
										// its last visible button, and only for Destination
										// components.
										if (visibleButtons[z] == OnlyScreenComponentLst[i].Buttons.Where(b => b.IsVisible).Last())
										{
											if (OnlyScreenComponentLst[i].ComponentType == ComponentType.Destination)
											{
												AddComboToPbxComponent(visibleButtons[z].Location, OnlyScreenComponentLst[i]);
											}
										}
									}
								}
							}

						}
					}
				}

				// The selection rectangle is drawn last so it covers the components. Drawing it
				// also updates which components are selected.
				if (IsDrawSelectionRect)
				{
					this.DrawSelectionRectangle(e);
				}
			}
		}

		internal void Event_PanelsScroll(object sender, ScrollEventArgs e)
		{
			// Scrolling only copies the last line end into pStart. The next paint recomputes both
			// ends.
			pStart = pEnd;
		}


		internal void Event_PanelsClick(object sender, EventArgs e)
		{
			// A click on the empty panel clears the active user control.
			ActiveUctl = null;
		}


		/// <summary>
		/// The item goes into the unused list and the unused panel is rearranged before
		/// RemovePbxComp detaches it from the PBX. The unused panel is then repainted.
		/// </summary>
		internal void DeleteComponent(PBXComponentNAS DeleteItem)
		{
			this.CreatedUnusedPbxControls.Add(DeleteItem);
			this.ReArrangeUnUsedPanel();
			RemovePbxComp(DeleteItem);
			this.pnlUnused.Invalidate();
		}

		/// <summary>
		/// Returns true when the component's type is in ComponentsCannotBeDeletedFromPBX, after
		/// showing an error. Callers stop deleting when it returns true.
		/// </summary>
		internal bool CheckIfSelectedComponentedIsDeletableOnPBX(PBXComponentNAS SelectedComponent)
		{
			if (ComponentsCannotBeDeletedFromPBX.Any(m => m == SelectedComponent.Type))
			{
				RadMessageBox.Show(Tr(SelectedComponent.Type + " cannot be removed. Close the " + SelectedComponent.Type + " instead."), Tr("Error"), MessageBoxButtons.OK, RadMessageIcon.Error);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Delete removes the selected components, or FocusedComp when nothing is selected. Page
		/// Up, Page Down and the arrow keys scroll the panel vertically.
		/// </summary>
		internal void Event_MeKeydown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				var selectedCmps = (from p in CreatedPbxControls
									where p.IsSelected
									select p).ToList();
				int DDICollisions = (from p in selectedCmps
									 where p.Type == "DDI"
									 select p).ToList().Count;
				if (selectedCmps.Count > 0)
				{
					// One DDI in the selection blocks the whole multi-delete.
					if (DDICollisions > 0)
					{
						RadMessageBox.Show(Tr("You cannot make delete process because there is phone line between the selected components"), Tr("WARNING"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
					}
					else
					{
						DialogResult dr = RadMessageBox.Show(Tr("Are you sure?"), Tr("WARNING"), MessageBoxButtons.OKCancel, RadMessageIcon.Exclamation);
						if (dr == DialogResult.OK)
						{
							foreach (PBXComponentNAS cmp in selectedCmps)
							{

								// The first blocked component ends the loop. Components deleted
								// before it stay deleted, and panelHasChanges is not set.
								if (CheckIfSelectedComponentedIsDeletableOnPBX(cmp))
									return;
								cmp.IsSelected = false;
								this.DeleteComponent(cmp);
							}
							panelHasChanges = true;

						}
					}
				}
				else
				{
					if (FocusedComp != null)
					{
						if (FocusedComp.Type != "DDI")
						{
							bool DeleteConfirmed = false;
							DialogResult dr = RadMessageBox.Show(Tr("Are you sure?"), Tr("WARNING"), MessageBoxButtons.OKCancel, RadMessageIcon.Exclamation);
							if (dr == DialogResult.OK)
							{

								if (CheckIfSelectedComponentedIsDeletableOnPBX(FocusedComp))
									return;
								DeleteConfirmed = true;

								// Looks for a matching extension in ExportedPBXItems for the
								// current company, with single quotes doubled. A match asks for a
								// second Yes/No confirmation.
								if (MDIMain.GetDataTable("select * from ExportedPBXItems where ExtensionCode = '" + (FocusedComp.Extension ?? "").Replace("'", "''") + "' and Company = " + jalvoTra.Helper.company.Id.ToString()).Rows.Count > 0)
								{
									DialogResult dr2 = RadMessageBox.Show(Tr("Are you sure you want to delete this exported component?"), Tr("WARNING"), MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);
									if (dr2 != DialogResult.Yes)
									{
										DeleteConfirmed = false;
									}
								}

							}


							if (DeleteConfirmed)
							{
								this.DeleteComponent(FocusedComp);
								panelHasChanges = true;
							}
						}
						else
						{
							RadMessageBox.Show(Tr("You cannot make delete process because there is phone line between the selected components"), Tr("WARNING"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
						}
					}
				}
			}
			if (e.KeyCode == Keys.Prior | e.KeyCode == Keys.Up)
			{
				// AutoScrollPosition reads back as negative values, so -AutoScrollPosition.Y is
				// the current offset. The counter keeps growing across presses and is added to it.
				// For example, with an offset of 100 and a counter of -50, pos is 50. The result
				// is clamped to 0 here.
				ScrollUpDownCounter -= 25;
				int pos = -AutoScrollPosition.Y + ScrollUpDownCounter;
				if (pos < 0) pos = 0;
				AutoScrollPosition = new System.Drawing.Point(0, pos);
			}
			if (e.KeyCode == Keys.Next | e.KeyCode == Keys.Down)
			{
				// Same as above, but the result is clamped at treeMaxTop.
				ScrollUpDownCounter += 25;
				int pos = -AutoScrollPosition.Y + ScrollUpDownCounter;
				if (pos > treeMaxTop) pos = treeMaxTop;
				AutoScrollPosition = new System.Drawing.Point(0, pos);
			}
		}

		internal void Event_MeKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Releasing any key clears the Control-key flag.
			ControlKeyIsDown = false;
		}

		/// <summary>
		/// Deletes the component's dataset rows and sound files, then cuts every link to and from
		/// it. External and MobileNumbers components are refused with a message before anything
		/// changes.
		/// </summary>
		internal void RemovePbxComp(PBXComponentNAS ActiveUctl)
		{
			if (ActiveUctl.Type == "External")
			{
				RadMessageBox.Show(Tr("External Phones cannot be removed, remove the link to the phone instead."), Tr("Error"), MessageBoxButtons.OK, RadMessageIcon.Error);
				return;
			}
			else if (ActiveUctl.Type == "MobileNumbers")
			{
				RadMessageBox.Show(Tr("Mobile Phones cannot be removed, remove the link to the phone instead."), Tr("Error"), MessageBoxButtons.OK, RadMessageIcon.Error);
				return;
			}
			DeleteSoundFiles(ActiveUctl);
			// The dataset table is named after the component type, except that Message rows live
			// in the IVR table. SwitchBox extensions are also recorded in deletedExtensions.
			string TableName = ActiveUctl.Type;
			if (TableName == "Message")
			{
				TableName = "IVR";
			}
			else if (TableName == "SwitchBox")
			{
				deletedExtensions.Add(new KeyValuePair<string, string>(ActiveUctl.Extension, ActiveUctl.Type));
			}

			DataRow[] row;
			if (ActiveUctl.Type == "DDI")
			{
				// A Destination DDI also owns the other numbers in its combo. The first matching
				// row of each is deleted, but the component's own number is skipped here and
				// deleted below.
				if (ActiveUctl.ComponentType == ComponentType.Destination)
				{
					foreach (RadListDataItem i in ActiveUctl.MultiDDI.ComboBox.Items)
					{
						if (!string.IsNullOrEmpty(i.Text) && i.Text != ActiveUctl.Extension)
						{
							var rows = dsIPManager.Tables[TableName].Select("DDI = '" + i.Text + "'");
							if (rows.Count() > 0)
							{
								rows[0].Delete();
							}
						}
					}
				}

				row = dsIPManager.Tables[TableName].Select("DDI = '" + ActiveUctl.Extension + "'");
			}
			else
			{
				row = dsIPManager.Tables[TableName].Select("Extension = '" + ActiveUctl.Extension + "'");
			}

			// Only the first matching row is deleted.
			if (row.Count() > 0)
			{
				row[0].Delete();
			}

			// Dates and OpeningHours keep one row per button. A failure on one row is logged and
			// the loop continues with the rest.
			if (ActiveUctl.Type == "Dates" || ActiveUctl.Type == "OpeningHours")
			{
				foreach (PBXButtonNAS buttonData in ActiveUctl.GetButtons())
				{
					try
					{
						buttonData.Row.Delete();
					}
					catch (Exception ex)
					{
						jalvoTra.Logger.Log.Error(ex, ex.Message);
					}
				}
			}


			//make sure all buttons that has this comp. as tag is set to null to prevent from drawing a connection line between the comps.
			foreach (PBXComponentNAS pctrl in CreatedPbxControls)
			{

				foreach (PBXButtonNAS b2 in pctrl.Buttons)
				{
					if (b2 != null)
					{
						if (b2.Tag != null && b2.Tag == ActiveUctl)
						{
							b2.Tag = null;
							b2.AccessibleDescription = null;
							b2.ToolTipText = "";
							// The owner is flagged as changed because it lost a link.
							pctrl.HasChanges = true;
						}
					}
				}
			}

			// A PBXButtonNAS in the component's Tag is the button linking into it, so that
			// back-reference is cleared.
			if (ActiveUctl.Tag != null)
			{
				if (ActiveUctl.Tag is PBXButtonNAS)
				{
					PBXButtonNAS buttonTag = (PBXButtonNAS)ActiveUctl.Tag;
					buttonTag.Tag = null;
					buttonTag.AccessibleDescription = null;
				}
			}

			// For each outgoing link, the Tag back-reference on the target component is cleared.
			foreach (PBXButtonNAS button in ActiveUctl.Buttons)
			{
				if (button != null)
				{
					{
						PBXButtonNAS w = button;
						if (w.Tag != null)
						{
							PBXComponentNAS pc = (PBXComponentNAS)w.Tag;
							pc.Tag = null;
						}

					}
				}
			}

			// Finally the component leaves the created list, its combo is removed from the panel,
			// and the panel is repainted without it.
			this.CreatedPbxControls.Remove(ActiveUctl);
			this.activePanel.Controls.Remove((Control)ActiveUctl.MultiDDI);
			this.activePanel.Invalidate();
		}

		/// <summary>
		/// Resets the change flag on every component currently on the PBX.
		/// </summary>
		internal void SetlHasChangesToFalseForAllUcts()
		{
			foreach (PBXComponentNAS pctrl in CreatedPbxControls)
				pctrl.HasChanges = false;
		}
	}
}
