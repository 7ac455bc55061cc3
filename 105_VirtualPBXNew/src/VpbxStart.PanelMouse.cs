/*
 * Handles mouse, keyboard and drag-and-drop input for the component canvas (activePanel) and for
 * the side panel of unused components (pnlUnused), along with two small dialog helpers. Canvas hit
 * tests compare the pointer with each component's Location, using the scroll values HscrlVal and
 * VscrlVal to convert between screen and canvas coordinates. Mouse down records the start point
 * and the component or button under the pointer. Mouse move drags selected components and
 * auto-scrolls near the edges, and mouse up links a dragged button to the component it is released
 * over. Dropped .mp3 or .wav files are turned into mp3 bytes and saved against the component under
 * the cursor, and the handlers share FocusedComp, FocusedButton, CmpIsdraging, OldX/OldY and
 * MouseOffset/MouseCurrent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using NAudio.Wave;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DLLUctlNew;
using jalvoTra;
using Control = System.Windows.Forms.Control;
using TextBox = System.Windows.Forms.TextBox;

namespace VirtualPBXNew;

public abstract partial class VpbxStart
{
        /// <summary>
        /// When Return is pressed in a non-empty text box, submits the owning frmParams dialog by
        /// calling its OK handler directly. An empty box does nothing, so Enter cannot confirm a
        /// blank name.
        /// </summary>
        private void NameTxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                RadTextBox nametxt = (RadTextBox)sender;
                if (!String.IsNullOrEmpty(nametxt.Text))
                {
                    // Three parents up matches the layout FrmActivated searches: text box, inside
                    // a Panel, inside FlowLayoutPanel1, inside the form. The cast throws
                    // InvalidCastException if that form is not a frmParams.
                    var frmParam = (frmParams)nametxt.Parent.Parent.Parent;
                    frmParam.btnOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Clears the form's AcceptButton so Enter is no longer routed to a default button and is
        /// handled by NameTxt_KeyDown instead. It then focuses the first text box it finds and
        /// hooks the handler. Because of the unconditional breaks, only the form's first control is
        /// checked, and within it only the first child. Nothing is hooked unless the first control
        /// is FlowLayoutPanel1 and its first child is a Panel.
        /// </summary>
        private void FrmActivated(object sender, EventArgs e)
        {
            var newdialog = (Form) sender;
            newdialog.AcceptButton = null;
            foreach (Control ctr in newdialog.Controls)
            {
                if (ctr.Name == "FlowLayoutPanel1")
                {
                    foreach (Control gp in ctr.Controls)
                    {
                        if (gp is Panel)
                        {
                            foreach (Control txt in gp.Controls)
                            {
                                if (txt is TextBox || txt is RadTextBox)
                                {
                                    txt.Select();
                                    // Removing before adding keeps repeated activations from
                                    // attaching the handler twice. Removing a delegate that is not
                                    // attached has no effect.
                                    txt.KeyDown -= NameTxt_KeyDown;
                                    txt.KeyDown += NameTxt_KeyDown;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
                break;
            }
        }
        
        
    /// <summary>
    /// Walks every container under the combo's grandparent. Any container that holds a control
    /// named URL, Username or Password is shown only while the selected item equals "ical" and is
    /// hidden otherwise. The compare is binary (TextCompare false), so it is case-sensitive: "ical"
    /// shows the fields, "iCal" hides them.
    /// </summary>
    private void CalendarCombo_SelectedIndexChanged(object sender, EventArgs args)
    {
        var calendarType = (ComboBox)sender;
        foreach (Control parent in calendarType.Parent.Parent.Controls)
        {
            foreach (Control control in parent.Controls)
            {
                if (control.Name == "URL" || control.Name == "Username" || control.Name == "Password")
                {
                    parent.Visible = Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(calendarType.SelectedItem, "ical", false));
                }
            }
        }
    }

      /// <summary>
      /// Returns false only when the phone with this MAC last made contact earlier on today's local
      /// date. A missing contact record, or a contact on any other day, returns true. Example: a
      /// last contact yesterday at 23:59 gives true.
      /// </summary>
      private bool CheckNeedRegister(string mac)
      {
          var lastContact = Common.GetDB().GetSipPhoneLastContact(mac);
          if (lastContact == null)
          {
              return true;
          }
          if (lastContact.Value.Date == DateTime.Now.Date)
          {
              return false;
          }
          return true;
      }
      
      
    /// <summary>
    /// Opening the file with AudioFileReader throws on unreadable audio. Any exception thrown in
    /// this block, including one from conversion or saving, shows the corrupted-file warning and is
    /// logged with the URL. The new WaveOut and the reader are kept in fields.
    /// </summary>
    private void SaveSoundFile(string url)
    {
        waveOutDevice = new WaveOut();
        try
        {
            audioFileReader = new AudioFileReader(url);
            var mp3Bytes = ConvertToMp3(url);
            // A null or empty result comes from an extension other than .mp3/.wav or from a
            // conversion that produced no bytes. In that case nothing is saved.
            if(mp3Bytes == null || !mp3Bytes.Any())
            {
                RadMessageBox.Show(Tr("Could not convert to mp3"), Tr("Warning"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }
            // DropPbxComp must already hold the target component. Event_PanelDragDrop sets it
            // before calling this method.
            SaveFileToDataset(url, mp3Bytes, DropPbxComp);
        }
        catch (Exception exception)
        {
            RadMessageBox.Show(Tr("The file,which is uploaded,is corrupted.Please try another file."),Tr("Warning"),MessageBoxButtons.OK,RadMessageIcon.Exclamation);
            Logger.Log.Error(exception, "Error while playing file: sound url -> " + url);
        }
    }

    /// <summary>
    /// Compares the lower-cased extension, so "Song.WAV" is treated as ".wav". An .mp3 is returned
    /// as its raw bytes, a .wav is converted through SoundConverter, and any other extension
    /// returns null.
    /// </summary>
    private byte[] ConvertToMp3(string filePath)
    {
        var extension = System.IO.Path.GetExtension(filePath).ToLower();
        
        if (extension == ".mp3")
        {
            return GetFileAsByteArray(filePath);
        }
        
        if (extension != ".wav")return null;
        
        var wavAsByteArray = GetFileAsByteArray(filePath);
        return SoundConverter.ConvertWavToMp3(wavAsByteArray);
    }
        
        
    
    /// <summary>
    /// Finds the component under the cursor, then validates and saves each dropped audio file
    /// against it. The cursor is converted with this control's PointToClient, and each component's
    /// canvas Location is shifted left and up by the scroll values. Example: Location.X 500,
    /// HscrlVal 200, Width 120 is hit for cursor X strictly between 300 and 420.
    /// </summary>
    internal void Event_PanelDragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
    {
        var mouseLocation = PointToClient(System.Windows.Forms.Cursor.Position);
        DropPbxComp = CreatedPbxControls.Where(p => p.Location.X - HscrlVal < mouseLocation.X & mouseLocation.X < p.Location.X - HscrlVal + p.Width & mouseLocation.Y > p.Location.Y - VscrlVal & mouseLocation.Y < p.Location.Y - VscrlVal + p.Height).FirstOrDefault();
        if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
        {
            var files = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            // Each file in a multi-file drop is checked and saved on its own, all against the same
            // DropPbxComp. One rejected file does not stop the rest.
            foreach (var url in files)
            {
                if (System.IO.Path.GetExtension(url).ToLower() == ".mp3" || System.IO.Path.GetExtension(url).ToLower() == ".wav")
                {
                    var fileInfo = new System.IO.FileInfo(url);
                    
                    // file size is 20 mb
                    if(fileInfo.Length <= 20971520)
                    {
                        // The change flags are set before saving, so they stay set even when
                        // conversion or saving then fails.
                        panelHasChanges = true;
                        DropPbxComp.HasChanges = true;
                        SaveSoundFile(url);
                    }
                    else
                    {
                        RadMessageBox.Show(Tr("File size cannot be bigger than 20 mb"),Tr("Warning"), System.Windows.Forms.MessageBoxButtons.OK,RadMessageIcon.Exclamation);
                    }
                }
                else
                {
                    RadMessageBox.Show(Tr("Only .mp3 and .wav files can be uploaded"));
                }
            }
        }
    }

    /// <summary>
    /// Sets the drag cursor to Copy only while the pointer is over a component on activePanel,
    /// otherwise None, which decides whether a drop can happen there. The data type is not checked
    /// here; Event_PanelDragDrop filters for file drops.
    /// </summary>
    internal void Event_PanelsDragOver(System.Object sender, System.Windows.Forms.DragEventArgs e)
    {
        var MousePosition = activePanel.PointToClient(System.Windows.Forms.Cursor.Position);
        var point = CreatedPbxControls.Where(p => p.Location.X - HscrlVal < MousePosition.X & MousePosition.X < p.Location.X - HscrlVal + p.Width & MousePosition.Y > p.Location.Y - VscrlVal & MousePosition.Y < p.Location.Y - VscrlVal + p.Height).FirstOrDefault();
        if (point != null)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }
        else
        {
            e.Effect = System.Windows.Forms.DragDropEffects.None;
        }
    }

    /// <summary>
    /// Uses the same component hit test as Event_PanelsDragOver, so the effect is already correct
    /// when the drag first enters the panel.
    /// </summary>
    internal void Event_PanelsDragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
    {
        var MousePosition = activePanel.PointToClient(System.Windows.Forms.Cursor.Position);
        var point = CreatedPbxControls.Where(p => p.Location.X - HscrlVal < MousePosition.X & MousePosition.X < p.Location.X - HscrlVal + p.Width & MousePosition.Y > p.Location.Y - VscrlVal & MousePosition.Y < p.Location.Y - VscrlVal + p.Height).FirstOrDefault();
        if (point != null)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }
        else
        {
            e.Effect = System.Windows.Forms.DragDropEffects.None;
        }
    }

    /// <summary>
    /// Entering the panel clears ActiveBtn, makes pStart equal to pEnd, and restarts the timer tmr.
    /// </summary>
    internal void Event_PanelsMouseEnter()
    {
        ActiveBtn = null;
        pStart = pEnd;
        tmr.Start();
    }

    /// <summary>
    /// Converts the mouse position to canvas coordinates by adding the scroll values, then passes
    /// the double-click to Event_UctlDoubleClickPbx. Only the first matching component in list
    /// order receives it, because of the break.
    /// </summary>
    internal void Event_PanelsMouseDoubleClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        foreach (PBXComponentNAS ctl in CreatedPbxControls)
        {
            if (ctl.Location.X < e.X + HscrlVal & e.X + HscrlVal < ctl.Location.X + ctl.Width & e.Y + VscrlVal > ctl.Location.Y & e.Y + VscrlVal < ctl.Location.Y + ctl.Height)
            {
                Event_UctlDoubleClickPbx(ctl, e);
                break;
            }
        }
    }

    /// <summary>
    /// A negative Delta scrolls down, adding its size to VScrl.Value and capping at Maximum; a
    /// positive Delta subtracts and floors at 0. Examples: Value 300, Delta -120, Maximum 400 gives
    /// 420, which is not below 400, so Value becomes 400. Value 50, Delta 120 gives 0. Nothing
    /// happens while VScrl is hidden.
    /// </summary>
    internal void Event_PanelsMouseWheel(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (VScrl.Visible)
        {
            if (e.Delta < 0)
            {
                if (VScrl.Value - e.Delta < VScrl.Maximum)
                {
                    VScrl.Value += -1 * e.Delta;
                }
                else
                    VScrl.Value = VScrl.Maximum;
            }
            else if (VScrl.Value > e.Delta)
            {
                VScrl.Value -= e.Delta;
            }
            else 
                VScrl.Value = 0;
            // HandleScrollBars is called after every wheel change so the view follows the new
            // VScrl value.
            HandleScrollBars(null, null);
        }
    }

        /// <summary>
        /// Left button starts selection, dragging or a button link, and right button opens a
        /// context menu. All hit tests add HscrlVal/VscrlVal to the mouse position to get canvas
        /// coordinates.
        /// </summary>
        internal void Event_PanelsMouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            
            MouseOffset.Y = e.Y;
            MouseOffset.X = e.X;
            
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                isSelecting = true;
                MouseCurrent = MouseOffset;
                OldX = e.X;
                // OldY includes the vertical scroll but OldX does not. Event_PanelsMouseMove
                // computes its deltas the same way, so the two must stay in step.
                OldY = e.Y + VscrlVal;
                FocusedButton = null;
                IsToolTipShown = false;
                List<PBXComponentNAS> focusedComps;
                // The compare is exact, so Ctrl+Shift or Ctrl+Alt does not toggle selection. A
                // Ctrl-click flips IsSelected on the first component under the pointer.
                if (ModifierKeys == Keys.Control)
                {
                    var ctrlBtn = CreatedPbxControls.Where(p => p.Location.X < e.X + HscrlVal & e.X + HscrlVal < p.Location.X + p.Width & e.Y + VscrlVal > p.Location.Y & e.Y + VscrlVal < p.Location.Y + p.Height).FirstOrDefault();
                    if (ctrlBtn != null)
                    {
                        if (ctrlBtn.IsSelected)
                        {
                            ctrlBtn.IsSelected = false;
                        }
                        else
                        {
                            CmpIsdraging = true;
                            ctrlBtn.IsSelected = true;
                        }
                    }
                }

                // Any selected component puts the panel in drag mode. Event_PanelsMouseMove then
                // moves the whole selection instead of a single component.
                if (CreatedPbxControls.Where(p => p.IsSelected).ToList().Count > 0)
                    CmpIsdraging = true;
                else
                {
                    CmpIsdraging = false;
                }

                focusedComps = CreatedPbxControls.Where(p => p.Location.X < e.X + HscrlVal & e.X + HscrlVal < p.Location.X + p.Width & e.Y + VscrlVal > p.Location.Y & e.Y + VscrlVal < p.Location.Y + p.Height).ToList();
                // When components overlap under the pointer, the last one in CreatedPbxControls
                // wins. With one or none, the FirstOrDefault below gives the same result.
                if (focusedComps.Count > 1)
                {
                    var last = focusedComps.Count;
                    FocusedComp = focusedComps[last - 1];
                }
                else
                {
                    FocusedComp = CreatedPbxControls.Where(p => p.Location.X < e.X + HscrlVal & e.X + HscrlVal < p.Location.X + p.Width & e.Y + VscrlVal > p.Location.Y & e.Y + VscrlVal < p.Location.Y + p.Height).FirstOrDefault();
                }
                
                if (FocusedComp != null)
                {
                    // Hot zone: the rightmost defaultbuttonsize pixels, from 18 to 34 pixels below
                    // the component's top. Example: Location (100,50), Width 150,
                    // defaultbuttonsize 16 gives canvas x in (234,250) and y in (68,84). Clicking
                    // it shows all hidden buttons.
                    if (e.X + HscrlVal > FocusedComp.Location.X + FocusedComp.Width - defaultbuttonsize & e.X + HscrlVal < FocusedComp.Location.X + FocusedComp.Width & e.Y + VscrlVal > FocusedComp.Location.Y + 18 & e.Y + VscrlVal < FocusedComp.Location.Y + 34)
                    {
                        ExpandToPbxComponent(FocusedComp);
                    }

                    CmpIsdraging = true;

                    // The button hit test uses defaultbuttonsize as the height instead of each
                    // button's own Height. Each visible button under the pointer becomes
                    // FocusedButton and gets Event_btnMouseDown, and the loop stops at a button
                    // named "BUD".
                    foreach (PBXButtonNAS p in FocusedComp.Buttons.Where(b => b.IsVisible))
                    {
                        if (p.Location.X < e.X + HscrlVal & e.X + HscrlVal < p.Location.X + p.Width & e.Y + VscrlVal > p.Location.Y & e.Y + VscrlVal < p.Location.Y + defaultbuttonsize)
                        {
                            FocusedButton = p;
                            Event_btnMouseDown(p, e);
                            
                            if (p.Name == "BUD")
                                break;
                            
                            // A button whose Tag is null turns dragging off. Moving the mouse then
                            // leaves the component in place, and Event_PanelsMouseUp can link the
                            // button to the component it is released over.
                            if (FocusedButton != null && FocusedButton.Tag == null)
                            {
                                CmpIsdraging = false;
                            }
                        }
                    }
                }
                else
                {
                    // A left click on empty canvas clears every selection.
                    foreach (PBXComponentNAS ite in CreatedPbxControls)
                        ite.IsSelected = false;
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                PBXComponentNAS myCont = default;
                myCont = CreatedPbxControls.Where(p => p.Location.X < e.X + HscrlVal & e.X + HscrlVal < p.Location.X + p.Width & e.Y + VscrlVal > p.Location.Y & e.Y + VscrlVal < p.Location.Y + p.Height).FirstOrDefault();
                FocusedComp = myCont;
                if (myCont != null)
                {
                    // If the right click lands on a "SoundFile" button, that button is stored in
                    // SelectedSoundFile before the sound-file menu opens, so the menu's actions
                    // know which file was targeted. Otherwise the component's general menu opens,
                    // if it has one.
                    var soundBtn = FocusedComp.Buttons.Where(b => b.Name == "SoundFile" & b.Location.X < e.X + HscrlVal & e.X + HscrlVal < b.Location.X + b.Width & e.Y + VscrlVal > b.Location.Y & e.Y + VscrlVal < b.Location.Y + b.Height).FirstOrDefault();
                    if (soundBtn != null)
                    {
                        if (myCont.CntxMenuSoundFile != null)
                        {
                            IsToolTipShown = false;
                            myCont.SelectedSoundFile = soundBtn;
                            myCont.CntxMenuSoundFile.Show(activePanel, new System.Drawing.Point(e.X, e.Y));
                        }
                    }
                    else if (myCont.CntxMenu != null)
                    {
                        IsToolTipShown = false;
                        myCont.CntxMenu.Show(activePanel, new System.Drawing.Point(e.X, e.Y));
                    }
                }
            }
        }

    /// <summary>
    /// Runs only while the left button is held. It auto-scrolls near the edges, pins the cursor
    /// inside the margins, and then either drags components or requests the selection rectangle.
    /// </summary>
    internal void Event_PanelsMouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            MouseCurrent.X = e.X;
            MouseCurrent.Y = e.Y;
            
            var cursorX = PointToClient(System.Windows.Forms.Cursor.Position).X;
            var cursorY = PointToClient(System.Windows.Forms.Cursor.Position).Y;
            var focusedlist = CreatedPbxControls.Where(p => p.IsSelected).ToList();

            //***for horizontal scroll
            if (cursorX < 10) // left scrolling
            {
                if (HscrlVal > 0)
                {
                    HscrlVal -= 10;
                    if (HscrlVal > 0)
                        HScrl.Value = HscrlVal;
                    else
                        HScrl.Value = 0;

                    if (focusedlist.Count > 0 & CmpIsdraging)
                        foreach (PBXComponentNAS p in focusedlist)
                            p.Location.X -= 10;
                    else if (FocusedComp != null && CmpIsdraging)
                    {
                        FocusedComp.Location.X -= 10;
                    }
                }
                else
                {
                    HscrlVal = 0;
                    cursorX = 10;
                }
            }
            else 
            {
                // Right scrolling happens only within 50 pixels of the right edge while HScrl is
                // visible. Dragged components move by the same 10 pixels as the scroll.
                if (cursorX > Width - 50 && HScrl.Visible) // Right scrolling
                {
                    if (HscrlVal < HScrl.Maximum)
                    {
                        HscrlVal += 10;
                        if (HscrlVal < HScrl.Maximum)
                            HScrl.Value = HscrlVal;

                        if (focusedlist.Count > 0 && CmpIsdraging)
                            foreach (PBXComponentNAS p in focusedlist)
                                p.Location.X += 10;
                        else if (FocusedComp != null && CmpIsdraging)
                        {
                            FocusedComp.Location.X += 10;
                        }
                    }
                    else
                    {
                        HscrlVal = HScrl.Maximum;
                        cursorX = Width - 50;
                    }
                }

                // With no horizontal scrollbar, the cursor cannot go past Width - 50.
                if (cursorX > Width - 50 && !HScrl.Visible)
                {
                    cursorX = Width - 50;
                }
            }

            //***for vertical scroll
            if (cursorY < 25) // Top scrolling
            {
                if (VscrlVal > 0)
                {
                    VscrlVal -= 25;
                    if (VscrlVal > 0)
                        VScrl.Value = VscrlVal;
                    else
                        VScrl.Value = 0;
                    HandleScrollBars(null, null);
                }
                else
                {
                    VscrlVal = 0;
                    cursorY = 25;
                }
            }

            else 
            {
                if (cursorY > Height - 50  && VScrl.Visible) // Bottom scrolling
                {
                    if (VscrlVal < VScrl.Maximum)
                    {
                        VscrlVal += 10;
                        if (VscrlVal < VScrl.Maximum)
                            VScrl.Value = VscrlVal;
                        HandleScrollBars(null, null);
                    }
                    else
                    {
                        VscrlVal = VScrl.Maximum;
                        cursorY = Height - 50;
                    }
                }

                if (cursorY > Height - 50 && !VScrl.Visible)
                {
                    cursorY = Height - 50;
                }
            }

            // Warps the real cursor to the clamped position, keeping it within the scroll margins.
            System.Windows.Forms.Cursor.Position = PointToScreen(new System.Drawing.Point(cursorX, cursorY));
            
            // Moves every selected component by the pointer delta, or only FocusedComp when
            // nothing is selected. OldX/OldY are then updated, so each event applies only the
            // movement since the previous event. pntMove is a shared field reused as scratch
            // space.
            if (CmpIsdraging)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
                IsToolTipShown = false;
                var deltaX = e.X - OldX;
                var deltaY = e.Y + VscrlVal - OldY;
                if (focusedlist.Count > 0)
                {
                    foreach (PBXComponentNAS item in focusedlist)
                    {
                        pntMove.X = item.Location.X + deltaX;
                        pntMove.Y = item.Location.Y + deltaY;
                        item.Location = pntMove;
                    }
                }
                else if (FocusedComp != null)
                {
                    pntMove.X = FocusedComp.Location.X + deltaX;
                    pntMove.Y = FocusedComp.Location.Y + deltaY;
                    FocusedComp.Location = pntMove;
                }
                OldY = e.Y + VscrlVal;
                OldX = e.X;
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // With no button focused, the panel draws a selection rectangle. While VscrlVal is
                // between 0 and Height, drawing is suppressed when the pointer is above the panel
                // (e.Y < 0).
                if (FocusedButton == null)
                {
                    if (VscrlVal >= 0 & VscrlVal <= Height)
                    {
                        // draw rect
                        if (e.Y < 0)
                        {
                            IsDrawSelectionRect = false;
                        }
                        else
                        {
                            IsDrawSelectionRect = true;
                        }
                    }
                    else
                    {
                        IsDrawSelectionRect = true;
                    }
                }
            }
            // Repaints on every move so the drag, link or selection rectangle stays current.
            activePanel.Invalidate();
        }
    }

        /// <summary>
        /// On a left release with a focused button, each component under the pointer other than the
        /// button's own parent becomes its link target. The Tag and extension are written to the
        /// button. The loop does not break, so with overlapping targets the last match in the list
        /// ends up linked.
        /// </summary>
        internal void Event_PanelsMouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                IsDrawSelectionRect = false;
                if (FocusedButton != null)
                {
                    PBXComponentNAS focusedComponentHere = FocusedButton.Parent;
                    PBXComponentNAS droppedComponent = null;
                    if (CreatedPbxControls != null)
                    {
                        for (int i = 0, loopTo = CreatedPbxControls.Count - 1; i <= loopTo; i++)
                        {
                            if (CreatedPbxControls[i].Location.X < e.X + HscrlVal & e.X + HscrlVal < CreatedPbxControls[i].Location.X + CreatedPbxControls[i].Width & e.Y + VscrlVal > CreatedPbxControls[i].Location.Y & e.Y + VscrlVal < CreatedPbxControls[i].Location.Y + CreatedPbxControls[i].Height & !ReferenceEquals(CreatedPbxControls[i], focusedComponentHere))
                            {
                                droppedComponent = CreatedPbxControls[i];
                                FocusedButton.Tag = CreatedPbxControls[i];
                                FocusedButton.AccessibleDescription = CreatedPbxControls[i].Extension;
                                // For a DDI trunk, DDI rows are routed to the target's extension
                                // when their DDI appears in the trunk's MultiDDINAS combo or
                                // equals the trunk's own Extension. Rows with a null DDI are
                                // skipped. Controls[0] must be a MultiDDINAS, or the cast throws.
                                if (focusedComponentHere.Type == "DDI" && focusedComponentHere.ComponentType == ComponentType.Trunk)
                                {
                                    DataTable dt = dsIPManager.Tables["DDI"];
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        if (row["DDI"].Equals(DBNull.Value))
                                            continue;
                                        var ddiButton = (MultiDDINAS)focusedComponentHere.Controls[0];
                                        if (Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(ddiButton.ComboBox.Items.IndexOf(row["DDI"].ToString()), -1, false)))
                                        {
                                            row["Extension"] = CreatedPbxControls[i].Extension;
                                        }
                                        if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(row["DDI"], focusedComponentHere.Extension, false)))
                                        {
                                            row["Extension"] = CreatedPbxControls[i].Extension;
                                        }
                                    }

                                    // In every dataset in PropertList, Buttons rows whose Name
                                    // equals the focused button's Text receive the target's
                                    // extension.
                                    foreach (KeyValuePair<string, DataSet> datasetItem in focusedComponentHere.PropertList)
                                    {
                                        DataTable dt3 = datasetItem.Value.Tables["Buttons"];
                                        foreach (DataRow row in dt3.Rows)
                                        {
                                            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(row["Name"], FocusedButton.Text, false)))
                                            {
                                                row["Extension"] = CreatedPbxControls[i].Extension;
                                            }
                                        }
                                    }
                                }

                                focusedComponentHere.HasChanges = true;
                                panelHasChanges = true;
                            }
                        }
                       
                    }

                    // A release over empty space, or over the button's own component, clears
                    // FocusedButton and leaves any earlier Tag unchanged.
                    if (droppedComponent == null)
                    {
                        FocusedButton = null;
                    }
                }
            }

            // This reset runs for any mouse button: the tooltip is enabled again, drag and
            // selection stop, and setting MouseCurrent to MouseOffset collapses the selection
            // rectangle.
            IsToolTipShown = true;
            CmpIsdraging = false;
            isSelecting = false;
            MouseCurrent = MouseOffset;
            activePanel.Invalidate();
            
        }
        
        /// <summary>
        /// Shows every hidden button, then recalculates the height with SetComponentHeight so the
        /// component's frame encloses them. On an already expanded component, only the height and
        /// the hidden icon change.
        /// </summary>
        internal void ExpandToPbxComponent(PBXComponentNAS pbx)
        {
            var buttonsCanBeShown = pbx.Buttons.Where(m => !m.IsVisible).ToList();
            foreach (PBXButtonNAS mbtn in buttonsCanBeShown)
                mbtn.IsVisible = true;
            //arrange components height here
            SetComponentHeight(pbx);
            pbx.IconVisible = false;
            activePanel.Invalidate();
        }

        /// <summary>
        /// Draws each unused component and then its buttons with zero offset, because unused-panel
        /// coordinates are not scrolled by HscrlVal/VscrlVal. Drawing the buttons after their
        /// component puts them on top.
        /// </summary>
        internal void pnlUnusedPaint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (CreatedUnusedPbxControls != null)
            {
                // draw buttons here
                for (int i = 0, loopTo = CreatedUnusedPbxControls.Count - 1; i <= loopTo; i++)
                {
                    CreatedUnusedPbxControls[i].Draw(e.Graphics, 0, 0);
                    if (CreatedUnusedPbxControls[i].Buttons != null)
                    {
                        foreach (PBXButtonNAS btn in CreatedUnusedPbxControls[i].Buttons)
                            btn.Draw(e.Graphics, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Left click hit-tests in raw panel coordinates. The loop does not break, so the last
        /// matching component becomes UnusedFocusedComp. Clicking empty space does not clear an
        /// earlier value; pnlUnused_MouseUp clears it.
        /// </summary>
        internal void pnlUnused_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                UnusedOldX = e.X;
                UnusedOldY = e.Y;
                UnusedFocusedButton = null;
                if (CreatedUnusedPbxControls != null)
                {
                    for (int i = 0, loopTo = CreatedUnusedPbxControls.Count - 1; i <= loopTo; i++)
                    {
                        if (CreatedUnusedPbxControls[i].Location.X < e.X & e.X < CreatedUnusedPbxControls[i].Location.X + CreatedUnusedPbxControls[i].Width & e.Y > CreatedUnusedPbxControls[i].Location.Y & e.Y < CreatedUnusedPbxControls[i].Location.Y + CreatedUnusedPbxControls[i].Height)
                        {
                            UnusedCmpIsdraging = true;
                            UnusedFocusedComp = CreatedUnusedPbxControls[i];
                        }
                    }
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The right-click hit test on the unused panel uses panel coordinates, like the
                // left-click test above.
                var myCont = CreatedUnusedPbxControls.Where(p => p.Location.X < e.X & e.X < p.Location.X + p.Width & e.Y > p.Location.Y & e.Y < p.Location.Y + p.Height).FirstOrDefault();

                // The menu opens only when the component under the pointer has a CntxMenu.
                if (myCont != null)
                {
                    if (myCont.CntxMenu != null)
                    {
                        IsToolTipShown = false;
                        myCont.CntxMenu.Show(pnlUnused, new System.Drawing.Point(e.X, e.Y));
                    }
                }
            }
        }

        /// <summary>
        /// A resize of the canvas restarts tmr.
        /// </summary>
        internal void activePanel_SizeChanged(object sender, EventArgs e)
        {
            tmr.Start();
        }

        /// <summary>
        /// A resize of the unused panel re-lays out its components through ReArrangeUnUsedPanel.
        /// </summary>
        internal void pnlUnused_SizeChanged(object sender, EventArgs e)
        {
            ReArrangeUnUsedPanel();
        }

        /// <summary>
        /// Drags UnusedFocusedComp by the movement since the last event, together with every unused
        /// item that has the same Extension (null is treated as ""). It then stacks each item's
        /// visible buttons below it.
        /// </summary>
        internal void pnlUnused_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (UnusedCmpIsdraging & UnusedFocusedComp != null)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
                    System.Drawing.Point movePnt = new System.Drawing.Point(UnusedFocusedComp.Location.X + (e.X - UnusedOldX), UnusedFocusedComp.Location.Y + (e.Y - UnusedOldY));
                    UnusedOldX = e.X;
                    UnusedOldY = e.Y;
                    foreach (var item in CreatedUnusedPbxControls)
                    {
                        if ((item.Extension ?? "") == (UnusedFocusedComp.Extension ?? ""))
                        {
                            item.Location = movePnt;
                            // With n starting at 1, the first button sits at top + 2 ×
                            // defaultbuttonsize. Example: size 16 with two buttons puts them at
                            // +32 and +48. n ends at 3, so the height is 21 + 48 = 69.
                            int n = 1;
                            foreach (var smallbtn in item.Buttons.Where(b => b.IsVisible))
                            {
                                smallbtn.Location.X = movePnt.X + 2;
                                smallbtn.Location.Y = movePnt.Y + n * defaultbuttonsize + defaultbuttonsize;
                                n++;
                            }
                            item.Height = 21 + n * defaultbuttonsize;
                        }
                    }

                    // When e.X is less than pnlUnused.Left, canvas drag mode is switched on and
                    // activePanel is repainted.
                    if (e.X < pnlUnused.Left)
                    {
                        CmpIsdraging = true;
                        activePanel.Invalidate();
                    }
                    else
                    {
                        UnusedCmpIsdraging = true;
                    }
                }

            }
        }

        /// <summary>
        /// Releasing left of pnlUnused.Left moves the dragged component onto the canvas, then
        /// clears both focus fields, repaints both panels and restarts tmr.
        /// </summary>
        internal void pnlUnused_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                if ((UnusedFocusedComp) != null)
                {
                    if (e.X < pnlUnused.Left)
                    {
                        // The new X is the cursor in activePanel coordinates plus the horizontal
                        // scroll. Y adds VscrlVal and the capsule's AutoScrollPosition.Y, which is
                        // zero or negative when the capsule is scrolled down, to turn the
                        // unused-panel position into canvas coordinates.
                        var newX = activePanel.PointToClient(Control.MousePosition).X + HScrl.Value;
                        var curY = UnusedFocusedComp.Location.Y + (e.Y - UnusedOldY) + VscrlVal + pnlUnusedCapsule.AutoScrollPosition.Y;
                        UnusedFocusedComp.Location = new System.Drawing.Point(newX, curY);
                        // The height is recalculated before the move because SetComponentHeight
                        // sizes the component for the canvas.
                        SetComponentHeight(UnusedFocusedComp);

                        // The component leaves CreatedUnusedPbxControls and joins
                        // CreatedPbxControls, so all canvas hit tests and the drawing code pick it
                        // up. ReArrangeUnUsedPanel then closes the gap it left behind.
                        CreatedPbxControls.Add(UnusedFocusedComp);
                        CreatedUnusedPbxControls.Remove(UnusedFocusedComp);
                        ReArrangeUnUsedPanel();
                    }
                }

                UnusedFocusedComp = null;
                FocusedComp = null;
                
                pnlUnused.Invalidate();
                activePanel.Invalidate();
                tmr.Start();
            }
        }
}
