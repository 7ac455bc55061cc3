/*
 * Keeps a PBX panel in step with live Asterisk events and holds a few row and dialog helpers
 * beside that work. StartListener builds a fresh event handler, maps each event type to its On…
 * method, and either resubscribes the websocket for ActiveCompany or connects it;
 * DisconnectFromListener undoes the subscription. When the handler signals its initial bulk state,
 * InitializeBulkState replays the buffered InitialEvents onto the UI thread, queue members first.
 * QueueMemberAdded and QueueMemberRemoved fill or blank member buttons on queue controls.
 * GetDateText, ReadTimeSpan and setDataRowValue format and write DataRow values, and
 * EditOpeningHours round-trips opening-hour rows through an edit dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using AsteriskService.Services.DTO.Events;
using DLLUctlNew;
using jalvoTra;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VirtualPBXNew
{
    public abstract partial class VpbxStart : mdiChild
    {
        /// <summary>
        /// Shows a member on its queue control, only on an incoming panel. Any "@…" suffix is cut
        /// from the extension, so "201@ctx" becomes "201"; a null Extension would throw at IndexOf.
        /// An existing button for that member is reused, otherwise a "QueueMember" button is added,
        /// so a repeated event doesn't duplicate buttons.
        /// </summary>
        internal void QueueMemberAdded(QueueMemberArgs e)
        {
            if (IsIncomingPanel == false)
                return;
            var  QueueName = e.Queue;
            var memberName = e.Extension;
            if (memberName.IndexOf("@") > -1)
            {
                memberName = memberName.Substring(0, memberName.IndexOf("@"));
            }

            PBXComponentNAS Uctl;
            // cmbDDIIndex is compared late-bound through the VB runtime; above 0 the queue is
            // searched with the first findExtension flag, otherwise with the last one.
            if ((Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(cmbDDIIndex, 0, false))))
            {
                Uctl = findExtension(QueueName, true, false, false);
            }
            else
            {
                Uctl = findExtension(QueueName, false, false, true);
            }

            if (Uctl != null)
            {
                // add control to list if it's not visible in panel
                if (Uctl.Parent.Equals(pnlUnused))
                {
                    CreatedPbxControls.Add(Uctl);
                }

                var wb = QueueMemberExist(Uctl, memberName);
                DLLUctlNew.PBXButtonNAS QueueMemberButton;
                if (wb == null)
                    QueueMemberButton = AddBtnToUctl(Uctl, "QueueMember");
                else
                    QueueMemberButton = wb;
                QueueMemberButton.Text = "No Member";
                SetMemberStatus(QueueMemberButton, memberName);
                QueueMemberButton.QueueMemberExtension = memberName;
                QueueMemberButton.AccessibleDescription = memberName;

                if (Conversions.ToDouble(e.Penalty) > 0d)
                {
                    QueueMemberButton.Text = memberName + ":" + e.Penalty;
                }
                else
                {
                    QueueMemberButton.Text = memberName;
                }

                // An agent number is appended after the penalty, so "201:2" with agent "7" becomes
                // "201:2 (7)".
                if (!string.IsNullOrEmpty(e.AgentNo))
                {
                    QueueMemberButton.Text += " (" + e.AgentNo + ")";
                }

                activePanel.Invalidate();
            }
        }

        /// <summary>
        /// Blanks a member's button instead of removing it, so the queue control keeps its layout.
        /// Unlike QueueMemberAdded, the queue is always looked up with the first findExtension
        /// flag, whatever cmbDDIIndex holds.
        /// </summary>
        internal void QueueMemberRemoved(QueueMemberArgs e)
        {

            if (IsIncomingPanel == false)
                return;

            var  QueueName = e.Queue;

            var memberName = e.Extension;
            if (memberName.IndexOf("@") > -1)
            {
                memberName = memberName.Substring(0, memberName.IndexOf("@"));
            }

            var Uctl = findExtension(QueueName, true, false, false);
            var MemberUctl = findExtension(memberName, true, false, false);

            if (Uctl != null)
            {
                var QueueMemberButton = QueueMemberExist(Uctl, memberName);
                if (QueueMemberButton != null)
                {

                    // The button's Tag must be null or a PBXComponentNAS, or the cast throws. The
                    // link is cleared from both sides: the linked control's Tag and then the
                    // button's own Tag.
                    var tag = (PBXComponentNAS)QueueMemberButton.Tag;
                    if (tag != null)
                    {
                        tag.Tag = null;
                    }

                    QueueMemberButton.Tag = null;
                    QueueMemberButton.QueueMemberExtension = null;
                    QueueMemberButton.Text = Tr("No Member");

                    activePanel.Invalidate();
                }
            }
        }

        /// <summary>
        /// Does nothing when there is no websocket or it isn't connected. Subscriptions for every
        /// company are dropped and the callback is removed before Disconnect.
        /// </summary>
        internal void DisconnectFromListener()
        {
            if (websocket == null)
                return;

            if (!websocket.IsConnected)
            {
                return;
            }

            // ToArray takes a copy of SubscribedCompanies first, so Unsubscribe can change that
            // collection while it works.
            websocket.Unsubscribe(websocket.SubscribedCompanies.ToArray());
            websocket.UnsubscribeCallback(asteriskEventHandler.TakeEvents);
            websocket.Disconnect();
        }

        /// <summary>
        /// Unlike DisconnectFromListener, this assumes websocket is not null. When the socket isn't
        /// connected, only Connect is called here and no subscription is made in this method.
        /// </summary>
        internal void StartListener()
        {

            RadMain.Instance.ShowAsteriskLoadingInfo("");
            ConnectedByMe = true;

            // The old handler is disposed before a new one is built, so only one handler is kept
            // in asteriskEventHandler.
            if (asteriskEventHandler != null)
            {
                asteriskEventHandler.Dispose();
                asteriskEventHandler = null;
            }

            asteriskEventHandler = new AsteriskEventsHandler.AsteriskEventHandler();
            // These fifteen SubscribeToEvent calls must match the fifteen types passed to
            // websocket.Subscribe below. A type in only one of the two lists either isn't
            // delivered or has no handler.
            asteriskEventHandler.SubscribeToEvent<DNDOnEvent>(OnDNDOnEvent);
            asteriskEventHandler.SubscribeToEvent<DNDOffEvent>(OnDNDOffEvent);
            asteriskEventHandler.SubscribeToEvent<CfwdOnEvent>(OnCfwdOnEvent);
            asteriskEventHandler.SubscribeToEvent<CfwdOffEvent>(OnCfwdOffEvent);
            asteriskEventHandler.SubscribeToEvent<DualOnEvent>(OnDualOnEvent);
            asteriskEventHandler.SubscribeToEvent<DualOffEvent>(OnDualOffEvent);
            asteriskEventHandler.SubscribeToEvent<PauseOnEvent>(OnPauseOnEvent);
            asteriskEventHandler.SubscribeToEvent<PauseOffEvent>(OnPauseOffEvent);
            asteriskEventHandler.SubscribeToEvent<QueueMemberAddedEvent>(OnQueueMemberAddedEvent);
            asteriskEventHandler.SubscribeToEvent<QueueMemberRemovedEvent>(OnQueueMemberRemovedEvent);
            asteriskEventHandler.SubscribeToEvent<PeerStateEvent>(OnPeerStateEvent);
            asteriskEventHandler.SubscribeToEvent<CompleteStateEndEvent>(OnCompleteStateEndEvent);
            asteriskEventHandler.SubscribeToEvent<ClearStateEvent>(OnClearStateEvent);
            asteriskEventHandler.SubscribeToEvent<SwitchEvent>(OnSwitchEvent);
            asteriskEventHandler.SubscribeToEvent<SwitchBoxEvent>(OnSwitchBoxEvent);
            GetMobiles();
            // The handler calls InitializeBulkState when its initial states are ready, and that
            // replays InitialEvents.
            asteriskEventHandler.InitializeBulkStates = InitializeBulkState;

            if (websocket.IsConnected)
            {
                // ActiveCompany is unsubscribed first, so the new Subscribe call registers it
                // again with the new handler's TakeEvents.
                websocket.Unsubscribe(new[] { ActiveCompany });
                websocket.Subscribe([ActiveCompany],
                [
                    typeof(DNDOnEvent),
                    typeof(DNDOffEvent),
                    typeof(CfwdOnEvent),
                    typeof(CfwdOffEvent),
                    typeof(DualOnEvent),
                    typeof(DualOffEvent),
                    typeof(PauseOnEvent),
                    typeof(PauseOffEvent),
                    typeof(QueueMemberAddedEvent),
                    typeof(QueueMemberRemovedEvent),
                    typeof(PeerStateEvent),
                    typeof(CompleteStateEndEvent),
                    typeof(ClearStateEvent),
                    typeof(SwitchEvent),
                    typeof(SwitchBoxEvent),
                ],
                    asteriskEventHandler.TakeEvents);
            }
            else
            {
                websocket.Connect();
            }

            EnablePbxContextMenus();
        }



        /// <summary>
        /// The handler calls this, and the code doesn't assume the UI thread: screen work goes
        /// through BeginInvoke or ThreadSafeInvoker. BeginInvoke posts run on the UI thread in the
        /// order they were posted. That puts the wait cursor before all replays and the default
        /// cursor after them.
        /// </summary>
        void InitializeBulkState()
        {
            isStarting = true;

            RadMain.Instance.ShowAsteriskLoadingInfo("Asterisk Events are loading, please wait");

            this.BeginInvoke(new Action(() =>
            {
                Cursor = Cursors.WaitCursor;
            }));

            // Missing queue members are added first, before the other initial events are replayed.
            ThreadSafeInvoker(ReArrangeQueueMembersWithAsteriskEvents);

            // Each event type is replayed in its own pass, in a fixed order: Switch, SwitchBox,
            // PeerState, Cfwd on/off, Dual on/off, Pause on/off, DND on/off. CompleteStateEnd,
            // ClearState and QueueMemberRemoved events are not replayed. Each foreach variable is
            // new per iteration, so every posted lambda captures its own event.
            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is SwitchEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnSwitchEvent((SwitchEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is SwitchBoxEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnSwitchBoxEvent((SwitchBoxEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is PeerStateEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnPeerStateEvent((PeerStateEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is CfwdOnEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnCfwdOnEvent((CfwdOnEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is CfwdOffEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnCfwdOffEvent((CfwdOffEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is DualOnEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnDualOnEvent((DualOnEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is DualOffEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnDualOffEvent((DualOffEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is PauseOnEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnPauseOnEvent((PauseOnEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is PauseOffEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnPauseOffEvent((PauseOffEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is DNDOnEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnDNDOnEvent((DNDOnEvent)asteriskEvent)));
            }

            foreach (var asteriskEvent in asteriskEventHandler.InitialEvents.Where(p => p is DNDOffEvent).ToList())
            {
                this.BeginInvoke(new Action(() => OnDNDOffEvent((DNDOffEvent)asteriskEvent)));
            }

            // Reachable mobiles are posted after all state replays, so they are queued behind
            // them.
            this.BeginInvoke(new Action(() => HandleReachableMobiles()));
            Action fillUctlAction = MakePbxControlTree;

            RadMain.Instance.ShowAsteriskLoadingInfo("Asterisk Events loaded");

            ThreadSafeInvoker(fillUctlAction);

            this.BeginInvoke(new Action(() =>
            {
                Cursor = Cursors.Default;
            }));
        }

        /// <summary>
        /// Runs only once, guarded by reachableMobileExecuted. Each entry in AllMobiles is passed
        /// to HandleReachable as reachable (isOn = true).
        /// </summary>
        void HandleReachableMobiles()
        {
            if (reachableMobileExecuted)
                return;

            reachableMobileExecuted = true;

            foreach (var mob in AllMobiles)
            {
                HandleReachable(new ReachableEventArgs()
                {
                    Extension = mob,
                    isOn = true
                });
            }
        }


        /// <summary>
        /// Adds queue members from InitialEvents that have no button on their queue control yet.
        /// Queue controls of type "Queues" come from both the created and unused lists. Example:
        /// queue "600" has events for 201 and 202, and a button already shows 201, so only 202 goes
        /// through OnQueueMemberAddedEvent.
        /// </summary>
        void ReArrangeQueueMembersWithAsteriskEvents()
        {
            var queueMembers = asteriskEventHandler.InitialEvents.Where(p => p is QueueMemberAddedEvent).Cast<QueueMemberAddedEvent>().ToList();

            var queues =  CreatedPbxControls.Where(m => m.Type == "Queues").Union(CreatedUnusedPbxControls.Where(m => m.Type == "Queues")).ToList();

            var memberShips = new List<QueueMemberAddedEvent>();

            for (int i = 0; i <= queues.Count - 1; i++)
            {
                var queue = queues[i];
                // Null Queue and Extension values both compare as "". Sorting by Penalty adds
                // missing members of a queue in penalty order.
                var assocMembers = queueMembers.Where(m => (m.Queue ?? "") == (queue.Extension ?? "")).OrderBy(p => p.Penalty).ToList();

                for (int j = 0; j <= assocMembers.Count - 1; j++)
                {
                    var member = assocMembers[j];
                    var memberShip = queue.Buttons.FirstOrDefault(m => (m.QueueMemberExtension ?? "") == (member.Member ?? ""));
                    if (memberShip == null)
                    {
                        memberShips.Add(member);
                    }
                }
            }

            if (memberShips != null)
            {
                for (int i = 0; i <= memberShips.Count - 1; i++)
                {
                    var memberShip = memberShips[i];
                    OnQueueMemberAddedEvent(memberShip);
                }
            }
        }

        /// <summary>
        /// The label "Faktura Tekst" is written to the "InvoiceText" column. The column must exist
        /// and value must not be null, or this throws.
        /// </summary>
        internal void setDataRowValue(DataRow workRows, string name, object value)
        {
            if (name == "Faktura Tekst")
            {
                name = "InvoiceText";
            }

            // For bool columns, "0" gives false and any other numeric text, such as "1" or "-1",
            // gives true. Other text goes to Convert.ToBoolean, which accepts "True" or "false"
            // and throws FormatException on anything else.
            if (workRows.Table.Columns[name].DataType == typeof(bool))
            {
                if (value.ToString().Trim() == "0")
                {
                    workRows[name] = false;
                }
                else if (Information.IsNumeric(value.ToString().Trim()))
                {
                    workRows[name] = true;
                }
                else
                {
                    workRows[name] = Convert.ToBoolean(value);
                }
            }
            else
            {
                workRows[name] = value;
            }
        }

        /// <summary>
        /// Looks up the active company's CompanyGuid by its ID and opens the PBXDesignerWeb
        /// GuidLogin page for it. Rows[0] throws when no company row matches.
        /// </summary>
        internal void btnSimulation_Click(object sender, EventArgs e)
        {
            var ds = MDIMain.GetDataset(new[] { "Companies" }, new[] { "SELECT CompanyGuid FROM Companies WITH(NOLOCK) WHERE ID = @Company" }, new object[] { "@Company", ActiveCompany });
            Process.Start("http://" + Helper.loginResult.System.SoftwareURL + "/PBXDesignerWeb/GuidLogin/?ID=" + ds.Tables["Companies"].Rows[0][0].ToString());
        }

        /// <summary>
        /// Deleted rows return "" before any field is read, because reading current values of a
        /// deleted DataRow throws. Tables other than "Dates" and "OpeningHours" give null.
        /// </summary>
        internal object GetDateText(DataRow DatesRow)
        {
            if ((DatesRow.RowState == DataRowState.Deleted))
            {
                return "";
            }
            else if (DatesRow.Table.TableName == "Dates")
            {
                return DatesRow["DateTimeFrom"].ToString() + " - " + DatesRow["DateTimeTo"].ToString();
            }
            else if (DatesRow.Table.TableName == "OpeningHours")
            {
                // DBNull.ToString() is "", so empty fields take their defaults. Hours 8, minutes
                // 30, 17 and 0 with empty days give "08:30-17:00 01-01".
                var fromDay = ReadTimeSpan(DatesRow["FromDay"]?.ToString(), "01");
                var fromHour = ReadTimeSpan(DatesRow["FromHour"]?.ToString(), "00");
                var fromMinute = ReadTimeSpan(DatesRow["FromMinute"]?.ToString(), "00");
                var toDay = ReadTimeSpan(DatesRow["ToDay"]?.ToString(), "01");
                var toHour = ReadTimeSpan(DatesRow["ToHour"]?.ToString(), "00");
                var toMinute =ReadTimeSpan(DatesRow["ToMinute"]?.ToString(),"00");

                TimeSpan fromTimeSpan = new TimeSpan(int.Parse(fromHour), int.Parse(fromMinute), 0);
                TimeSpan toTimeSpan = new TimeSpan(int.Parse(toHour), int.Parse(toMinute), 0);

                string fromTimeStr = string.Format("{0:D2}:{1:D2}", fromTimeSpan.Hours, fromTimeSpan.Minutes);
                string toTimeStr = string.Format("{0:D2}:{1:D2}", toTimeSpan.Hours, toTimeSpan.Minutes);

                return fromTimeStr + "-" + toTimeStr + " " + fromDay + "-" + toDay;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns time unchanged when it is a weekdays entry or parses as a TimeSpan, and
        /// defaultText when it is null, empty or unparsable. "8" passes because TimeSpan.TryParse
        /// reads it as eight days.
        /// </summary>
        private string ReadTimeSpan(string time, string defaultText)
        {
            if (string.IsNullOrEmpty(time))
            {
                return defaultText;
            }
            else if (weekdays.Contains(time))
            {
                return time;
            }
            else
            {
                if (!TimeSpan.TryParse(time, out var result))
                {
                    return defaultText;
                }
                else
                    return time;
            }
        }

        /// <summary>
        /// Copies the rows of all of the control's buttons except the last into the dialog; with
        /// zero or one button nothing is copied. Only an OK result writes f.Dt back through
        /// ReflectChangesFromEditTableToSaveTable and repaints pnlUnused.
        /// </summary>
        internal void EditOpeningHours(PBXComponentNAS Uctl)
        {
            frmEditOpeningHours f = new frmEditOpeningHours();
            f.Owner = this;
            f.Text = Tr("OpeningHours") + " " + Uctl.Extension;
            var buttons = Uctl.GetButtons();
            for (int i = 0; i <= buttons.Count - 2; i++)
                f.Rows.Add(buttons[i].Row);
            if (f.ShowDialog() == DialogResult.OK)
            {
                ReflectChangesFromEditTableToSaveTable(Uctl, buttons, f.Dt);
                pnlUnused.Invalidate();
            }
        }
    }
}
