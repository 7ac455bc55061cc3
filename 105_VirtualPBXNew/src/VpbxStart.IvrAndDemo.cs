/*
 * Manages a PBX editor's reaction to the server connection and to configuration reloads, shows
 * desktop alerts, and builds PBX component controls for IVR and message nodes. It also assembles a
 * ready-made demo call flow. Connection handling shares the ConnectedByMe and isConnected flags,
 * and it uses the pnlUnused tooltip as a growing log of reconnect times. Components are built in
 * two steps: a DataRow is copied into a dataset with Buttons, Properties and Parameters tables,
 * and CreatePbxComponent turns that dataset into a control. Links between components are stored in
 * both directions, through each button's Tag and AccessibleDescription and the target component's
 * Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Xml.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net.Sockets;
using System.Media;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.Export;
using elbeLix;
using jalvoTra;
using DLLUctlNew;
using System.Drawing.Printing;
using System.Drawing.Text;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Data;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using VirtualPBXNew.My;
using Microsoft.VisualBasic.CompilerServices;
using System.Security.Policy;
using VirtualPBXNew.My.Resources;

namespace VirtualPBXNew
{
    public abstract partial class VpbxStart : mdiChild
    {
        /// <summary>
        /// Called when a connection opens; it tells a connection this client started apart from one
        /// that returned after being lost, and it notifies the user only in the second case.
        /// </summary>
        internal void ConnectionOpened()
        {
            // ConnectedByMe is consumed here, being reset to false, so only the first open after a
            // self-started connect is silent.
            if (ConnectedByMe)
            {
                ConnectedByMe = false;
                isConnected = true; // allows us to never show "Reconnection again" on own close
            }
            else if (!isConnected)
            {
                // This branch runs only when isConnected was false and the connect was not
                // self-started, so it means the link dropped and came back; setting isConnected
                // afterwards stops a repeat alert for the same reconnect.
                ShowPopup(Tr("Virtual PBX"), Tr("Connection Established Again"), 25);
                MyProject.Computer.Audio.PlaySystemSound(SystemSounds.Exclamation);
                isConnected = true;
                // The tooltip text keeps growing: each reconnect adds a line break and then a
                // timestamp followed by " Opened", so hovering over the panel shows the whole
                // history.
                ToolTip1.SetToolTip(pnlUnused, ToolTip1.GetToolTip(pnlUnused) + "\r\n");
                ToolTip1.SetToolTip(pnlUnused, ToolTip1.GetToolTip(pnlUnused) + Conversions.ToString(System.DateTime.Now) + " Opened");
            }
        }

        /// <summary>
        /// Handles the server's notice that it loaded a new configuration: it alerts the user and
        /// refreshes the server info tooltip on the main window.
        /// </summary>
        internal void SBhandler_Reloaded()
        {
            ShowPopup(Tr("Virtual PBX"), Tr("Server reloaded new configuration"), 25);
            MyProject.Computer.Audio.PlaySystemSound(SystemSounds.Exclamation);
            // The main window instance can be absent, so the tooltip refresh is skipped when it is
            // null.
            if (RadMain.Instance != null)
                RadMain.Instance.SetServerInfoToolTip();
        }

        /// <summary>
        /// Reconfigures the single shared alert control on every call and then shows it. A new
        /// popup therefore replaces the caption, text and delay of the previous one. The options
        /// and pin buttons are hidden, and the slide-in easing is set with fading turned off.
        /// </summary>
        public void ShowPopup(string Title, string Content, int Time)
        {
            rda.CaptionText = Title;
            rda.ContentText = Content;
            rda.ShowOptionsButton = false;
            rda.ShowPinButton = false;
            rda.PopupAnimationEasing = RadEasingType.OutBack;
            rda.FadeAnimationType = FadeAnimationType.None;
            rda.ContentImage = AlertImage;
            // Time is passed through unchanged as the auto-close delay; the callers in this class
            // pass 25.
            rda.AutoCloseDelay = Time;
            rda.Show();
        }

        /// <summary>
        /// Decodes the embedded base64 image each time the property is read, so every popup gets a
        /// freshly built Image object.
        /// </summary>
        private Image AlertImage
        {
            get
            {
                return Base64ToImage("iVBORw0KGgoAAAANSUhEUgAAACkAAAAwCAYAAACMuVOlAAAABGdBTUEAALGPC/xhBQAAACBjSFJNAAB6JQAAgIMAAPn/AACA6QAAdTAAAOpgAAA6mAAAF2+SX8VGAAAABmJLR0QA/wD/AP+gvaeTAAAACXBIWXMAAAsTAAALEwEAmpwYAAAAB3RJTUUH3wYeAgUL+Rso9QAAEehJREFUWMO1mXuwXlV1wH9rn31e3+s+k9zc3NyYF68ERFAiDxtarGgVgREoghAdWlFbHXWqo6UdaYui0qmKtirWQaXiUMAHQoVqmYKVlyJEniEkV/K4N7m5r+95vvPau3+ce5ObRLD/9MycOfPN2Wft315r7bXWXp8wf1lreZlLFj0VWLFWZLL+pFbei3qwdKIVjk0saSqIAQ1kWKwSXNewzRtvPCXE67KRwZMzBAtYwMw/WfQ8fGKRQwC/B1AAsRglKNk/+xsdhC3dE5zRvWOCJL+ZsHvi55b7ffeNaH96EMn8NNVx1O6fau07d0/1yU9MdK8gev+r8abbDwfdqJStGHx1Zq2xImoB1L4SqPw+QGutiIiKk9iZbT/hDfWV4uvlpGTk3vec1L/y3ndUqnNv0jo9HvKanZ/KSjFjnqtGO/KenTrQ89N929585/lXfes3x9invPEDbX9pz2sS3/Nza60RkVcGfRnIeUCjRJRqtqedZvK0u6L/7MY/3fKuE1ZtvPuv+wYa78hzEzQa2EYTibrYLMfaws7iukgpQGpVbFhGkky6e3bX7tj1xFuvv/6vbn12bP9/1wbKG9NqeSC31pgjtPp7IQ8DrDcPaOM96/zsPZs74xev+cDoupc+7WhT3bsPO1snNxZxXZTWiHZABKwFYyDNsFmG0Qo72IczOIjMzqnm9qdWXXPd9M5/mfzgAyXfnJD3VJdkrwR6JOS8D1oBUc32jBuWx9V1H92YlU/v/8romtmr5lqY8UmM1jilEAk88DRoDUoKSABjIcshzaCbQCfCYshXDKEQ1AtP9X1z3d6Zv7zs2qd12ho21Up/CtbA0abXL+MCKkljrcMJ594vbYw5qefm/qHGZWPjpK0OulpGhz4EfgHoavA98DxwnHktJpCkBaSnwdNIFKPH9mL7aqSj62avejrqCfffW39P/znP+HFSsp7rZSJijtSk+h1mFhGlpppPeqHa0Lyf/ut6ljUu2ztF2opwaxWkFEAYQOjBkkFYOQq9vUVQiTvFFL39MLKyeF/yoRQUd62CzDZwGx3SoVWNyz7zeP91VXdDc9/sk56IUtYaOWTRo809Hwdxdu591FuzYlPn6r9b+/ah9WM/UIHN4wRVKyNhAKEPtQosWQJjz8IvH4D6LLh+ISjPIMtg6XI45UxYczxMTUGjBVEMnS40W9iwhKlPinNgx+oLv/npHXe9uPvR0rqVmxIgZ1EcXYCcj4VWNVpTuqeyxLn5G3cFj7cveqB/ON0Qp5hKGVWeBxzoB1fBnd+AxhxsfhuMri/M3DcIpWoB+viD8OjPoNoD518JqYXpGYgSaHegHWG0gxrf7j7zxjW3b77kT8/vNloH8mplMCsSQ+Gbh5vbovbs3+qKSPt/dr/3creUbugmZJ6L8jS4DvT0QNyCL18Dq9bDtTfBhZfA7V+Du/8Nvnk9fOHj8Pyv4fyL4JM3wsr18PVPQ9wuvncd8FzQGpUasqAn3fAfW6++XETau/ZtdbGoxeY+DLId1WXD2rPt9Au2luuZLfNLUK4G7UAYgs3gXz8D510Bl3+wiAMHWjA7BWtWFxr2NNxzC7y4A7QHl/wZvOWdcMsXiu/DsJDnabAWpQMwemZLd7+tblx3tm1HdfldkAKwe98zDujo2u9tOkWc9BQRcByU44CjoNYDd3wdzvhjOOdCmJsFR0N/Bfr6YHoSypVDY3dtgxCYq8PZ58HrNsNd34JarRgzL1cpB8RNT/nY1zadCjoqOA5xLVartKIpR0TyuWjsDUqDKDJnPkBXarDticJkb3sX1GfAC4vY6AFXvL+IlcedCGlcRLzx3xaC/RDmZuAtl0LUhu1boVItvlUCyiHTPsx2xt4gInkrmnIWcx3UpDFGqpUa1lqVmc7JSoNIUYgIRQzc+hCceW6hAVGgVKGRGDjlVPjw38BlV8A7/7yIk2kCsSm0LQqUA6//I3j6sUKeUMhAEMeFzHZOttaqaqWGMQdD0SGfTNJIVg4fY4Ewt+noQpUkFBpq1SHpwvqN0I3mhS+6IgPGgQQ47gRYMgTlGsTxPKBA3C3CURxBp1VAA2AR5YAlHQXClcPH2CSNjt44SRpTdlfY3dtT31jbs5DerC2ENeeg0gPl+fBibWFSsxDQFBiBFFAhDAzBkmHITDHO2uK7UgXCMrRbBfxCmBYBi+3Zsz31y+4Km6Tx0RnHWgNgu3FdrLVqAcLa4k6SIv4hYDIweTFpnheRd/FtFJR7YPmrivH5ovFQ+HKWHpJtDi7Eqk63LoCd5zk8d7vax1CX9RsHE5urlsmLj3NTFAoLPpWkhR/m2fydFqa3UqzYAJkFHUBtsCg0bFKMM3mx2AX1ZHkh3+YFJFa1jjlxMDHUxdX+0Zr0vdCOjT+ngAjjTBgDxmBNDmkK2oeoA61WkfKy5NCdJsWEcVaYuxtDuwmNWci68++TYlGNBnQ6oNxCbp7Pz2MA60wA0W8nnlO+F9ojIa3jaDszO4mIZI4KnjHF6myWQZwUJkoSGN8FuS02Udqdf0aQxeA5EAAz+2DfHpjcO7/L58flwO6xYkGOV8jLClewxoCjgmdEJJuZncRx9MFy7bA96jolY62VarjsF/OQKk2KFacGBkfgyYeKHNyJit0aR5DE0G7AfbfDww/Av99UwB3YW5gy7hTjkxx+/XNYuqpwmyQrxlmLsgaqwbJfWGvFdUpmMZdi0YltZNlxORCe85qPPGJzZxeg8hSbpdCsw6oNsG8vbH0YxINmC6JWIeS2r8I9t8L9P4K9YwV81Cr8sF4H5RcFx+S+Qk6jXmyePMEiKLHOrjcc99FHgHBFwXGQ66C5ATvQO2yee+l+ffklV09oVb7dGBAhT6LC5HEKm94C990GY9vBami2YXoKtm2F1ccWYK4Hk3ug0gf1RrGgHduKAuSsC+ZlxYUlEHIR0FK+/crL3zuxbff9eqBn+LBjxGJzWxDbWx5JrbXBmsFzvmFzNeP66CzFJt3C6WvLYNNb4bavwFO/AnyI548JU5MwOwMzB6BnCSxZBZmCrY/Bd/4RzroQeoYKOUkMWYL1ArRCzayovvEb1tqgpzSSLjpCFDF0UdG7kMedHeM/D9at+IPGh24c+IRbnb4+TcmSCO2XCi319sPMXnjoLhgagdedA3MHoDkLQbnINCvWwNQE/PK/YPwl2HwRDIwWOTyNCz/1ArJKFZ00Bz55w3unP7tz34O11cve0J0PtwsNhKMqc7HWOGnWdXKZc9Pdw9mnHyz90A2iNzVmSdME1wuKcFSpgQM8/wjseaEoIsISaLfwtfp0od2Vx8LGs4rZmo0iFCURKJd06TJcycL/fOdo54LR08Y1WW/q6iAXUflicx95ELMiynhuidnWtNO3GlZtvfSqab5739Kh5ITJ/aRxhGtyaGTgBXD8WXDcGVA/AO3Z+ZjqwjH90DMIootNl3bnARNwPdKRlbiB6z3rR5detW4TzLVz01suHXZs+F3mXqxNJaLUZP05f2nP8fFNP33Hyo57zw9MFp+4by9Zo44SQWm3qHC0WwBr99C5O0sP+h0mK+CNxVRrmDWvQpdD/2npvPWCK//wzt1Tjef8wdrx8cudvV+hOZArEUftbzzjL6ttSL7/q2t65vSXvyameeHUBHZiAtPpIBaUM1+2yUJxtSgnGwMWTFjCjgyjVq1EfLf6Qy/60Pve/Jrr5qaaz3iD1Q2xtbkRcf5PzYEFSAAxJlNKaTXV2uaJnjYDjTOSH6bHXiFq598mzWz11D7s5CRSrxchJV/wJCnyux8UZ5qhZdjhIaTWo8c0a//hlO7ztyRDD3l5OqD6y8cmxmZGiX7ZLtsr9YKK90U3TXWyPbprJ3S/+7rmI+NfXdIKP3+pYycu0yQnWmtLSeFvNjcFYOAjgQtaSUfhP+XI8lvd9sdv2zj8vsmm+WXVZXkWOCOZxRhBvWIb8KjW3w033MDmzZs57bTT5Pbbb5eHH37Y2blzpz81NVVutZp9ubRXNKft0ondurdUSdat2dDZtPqY+NgVo1lfb59xfM+SJsLcrMonduvZndv8bS88U3q01fJeHFmZzdUGZFLZ8t5KpTo7uGSwvWb1mvj000/PL774YvvYY4/ZBx54gI997GOHAEWK3S0iB0G3bNnCrbfeymmnnWaTJMF13dzRkjjaQTnaau3my06K89e+sVPV2mZR23txZtqf2bPbVrPU+tbiiJBrV+KwJM2htXZmzUlplmd5PjupJ+YOeHttpuuOdjqOI4nrunmSJBawDz30EFu2bDkMcLFZOVKjh64XeZK7Odl8WKbkQn+X7FjW6XZXx618tNOyg1HbVuIYL0tQWYZYK4iyaI11XYznk4RlaZUqMuVXnF2lIBgbtWv3D9ofxE+qL9qTeSuw/mh/k0NocuTLb9/1IUYHRtjx0vNEKx5m1R9s55d3uGrl2krVC2R1nrK+U7fDjRlbbs7iRK35MGNEiiaqgFgErHJAe5awAtU+8lq/tEs9Mu64bE+6dmz3jlbzrItS88KD6wn3vp61q45n1/Qetrz9xsOYnMU/zv84nP0X43z7c3fSu2knjc2fZ+LOH6nepWHNWLOu3cjXTY1n/fteypjal8XthomyxETW2kjEdpVjI+XYyFFESknXWqIstVGnlUfNuSxuN3OTxLlvjCkZa8QPdWfHr7Kk++o/sSb5Pj+57W7O/Mg4zajBtl8c4jos4wwNCJ9as5tzbyhx5uYT+M4XLpPla6rluGNH2wnDjRnjNqdNK4mLmOhoWbjFcQStNa7r4WoPUc58CzC3STel241pTqd0mjmturi1fjWsPVKl/bGJ225uvetDp9vG9FauWbubU6+Wwzb5QU2edxXc+vmbuOizP2HF6BBfvPZp1h1fDkSp5XGHobkp6zWnTZynxI5D4vrS9XxiL5DYC6RbKvvd3v5qPDDYG/f2V7vVWrlbroTdsBQkXuDHjtaxMTZOunk37pg4SwCLY43kjtadm7+4Mzv1rOVUj23zzx/+AOdd9RgvPHEE5PrN8Npzf8yyoRpDgSaV2HE9tzfPZEmngRs1SYwh1p7EXqASP1RJWNZJpeon5VqY9PRVkqXLB+PBJb1xrVZKyuUgDkM3CQI39n3dVdpJjDHdLE2SLMnjJLGxyTGAWEPc2yfxuiU9tpUYRk56kETBCw8fYW4zLZSXuxx34kpuvvEpjjux5KUxJZMrk8ZuS2vB9cDzwQ8VYdmlUg2o9pbQniBK6O8rUa1UUFaRG0uWGuJuRhhlaNchz1OSpE1uUrLE0G1ZrME4DiWlnNZ3vjcWvfuDG9k/3mFuLD1o8oOQaokldAOevG83wyOeyjPxrAGTq45SAZWaT7WmKZUdylWXas2n2htSqQZYSel02pRLDr3lAEc8jBXS3JIkOd0oxXU9sjwjilqkSRdrDXkKSWRxXMHk4g2PePGvfrLHBEGAXpYcvXFC16G3r8Lfv3svV36qpLIUEbGxYFM/UFSqAf39IdVen1qvT7XmU6l4hL6HmJQ5yfEcRU2V8JwqBkWqIXEzum6Kq7vkRtFqt4k6LfK8OMeaDKy11lpExFFf+uSs+dS3VrB/sk1R+y7WZK6557vjPP6Q0LekJHlKJo7tam3QriEIHSpVn1pPQK3Hp1rxqfg+JcdDmxDHz8lMTokyJXoxQCo5sZPh+glKaXJjaTTrNOrTpEmCyYXE2KJayslsLvL2q4XJl+BVJ/lHQ1qjGF7ro10wBpPnJFqRijI42uIFLmE5oFwJqJR8Kn5IxQkoERKIh+tpGvkcHg5lAgyQkOIgiDIYNyct+/T2VihXAjqdNlkm5BmkuS3O3jnG9X2WrQa7qAl9CNIuNI0Ek1P8naYE5YByDL7nUy71UikFlP2AiipTtiXKhPgS4DkBmeqCJEgqOErwHUtmUjApYjO0MoRln1I1xKs7pLEh00KeWTJryQ02xZJZ8Bal6IOQWR6hvOI01o2hG2PNHPz4ywBNYJz/r+uCDx/Kz64q+kgLza3DIF0d0u0YRAthSeH6gvbg6hsUPf01Vo6OMDIySP9ASK0aUPNDyhIWmsSnm9eZyffR6wzSwzCIkKqYyMZ0SGibmFYaM35gP9tffIH94/vpNHO6HUvatUWXpGuJ2jlZCmGlaEsB/C+knFWlpPGU3QAAACV0RVh0ZGF0ZTpjcmVhdGUAMjAxNS0wNi0zMFQwMjowNToxMS0wNDowMEol+fcAAAAldEVYdGRhdGU6bW9kaWZ5ADIwMTUtMDYtMzBUMDI6MDU6MTEtMDQ6MDA7eEFLAAAAAElFTkSuQmCC");
            }
        }

        /// <summary>
        /// Converts a base64 string to an Image through an in-memory stream.
        /// Convert.FromBase64String throws a FormatException when the input is not valid base64.
        /// </summary>
        private static System.Drawing.Image Base64ToImage(string base64String)
        {
            byte[] imageBytes = Convert.FromBase64String(base64String);

            System.Drawing.Image image = null;
            using (var ms = new System.IO.MemoryStream(imageBytes, 0, imageBytes.Length))
            {
                ms.Write(imageBytes, 0, imageBytes.Length);
                // The second argument asks Image.FromStream to validate the image data while
                // loading it.
                image = System.Drawing.Image.FromStream(ms, true);
            }
            return image;
        }

        /// <summary>
        /// Appends one button of the given type to a PBX component control and grows the control to
        /// fit it. When the component already has buttons and the type is Dates, OpeningHours,
        /// Decisions or ICR, the new button is inserted before the current last button, so that
        /// last button stays at the end; any other type is added at the end. SetComponentHeight is
        /// called after the list changes. SoundFile buttons also make sure the component has its
        /// call-speak context menu.
        /// </summary>
        internal PBXButtonNAS AddBtnToUctl(PBXComponentNAS quctl, string btnType)
        {
            // The vertical position uses the button count before the new button is added, with 17
            // pixels per button. For example, 3 existing buttons give (3 - 2) * 17 + 48 = 65, and
            // 0 buttons give -34 + 48 = 14.
            var ypos = (quctl.Buttons.Count - 2) * 17 + 48;
            var newBut = new PBXButtonNAS() { Name = btnType, Text = "No Sound" };
            {
                newBut.Location.X = quctl.Location.X + 1;
                newBut.Location.Y = ypos;
                newBut.Width = 91;
                // The height comes from the shared defaultbuttonsize; the same value is used below
                // to grow the component.
                newBut.Height = defaultbuttonsize;
                newBut.Parent = quctl;
                newBut.ForeColor = SystemColors.ControlText;
                newBut.IsVisible = true;
                // The two flags are exclusive: IsDecisionButton is true only for "Decisions" and
                // IsICRButton only for "ICR", and every other type leaves both false.
                newBut.IsDecisionButton = Conversions.ToBoolean(Interaction.IIf(btnType == "Decisions", true, false));
                newBut.IsICRButton = Conversions.ToBoolean(Interaction.IIf(btnType == "ICR", true, false));
            }

            // ' Make it bigger - add button h + 1
            if (quctl.Buttons.Count == 0)
                quctl.Height = quctl.Height + defaultbuttonsize + 5;
            else
                quctl.Height = quctl.Height + defaultbuttonsize + 1;
            // ' Save it
            if (quctl.Buttons.Count > 0 & (btnType == "Dates" | btnType == "OpeningHours" | btnType == "Decisions" | btnType == "ICR"))
                quctl.Buttons.Insert(quctl.Buttons.Count - 1, newBut);
            else
                quctl.Buttons.Add(newBut);
            // The component height is recalculated after the button is stored, so it takes the new
            // entry into account.
            SetComponentHeight(quctl);
            if (btnType == "SoundFile")
            {
                // The context menu is built only once per component, so later SoundFile buttons
                // reuse it.
                if (quctl.CntxMenuSoundFile == null)
                {
                    quctl.CntxMenuSoundFile = new ContextMenu();
                    // Each menu item's Tag holds the component, so the shared handlers can tell
                    // which component was clicked.
                    quctl.CntxMenuSoundFile.MenuItems.Add(new MenuItem(Tr("Call Speak"), Event_CallSpeak) { Tag = quctl });
                    quctl.CntxMenuSoundFile.MenuItems.Add(new MenuItem(Tr("Copy Speak number"), Event_CopyCallSpeak) { Tag = quctl });
                }
            }
            // The caller gets the new button to set its text, target and other details; it starts
            // with the text "No Sound".
            return newBut;
        }

        /// <summary>
        /// Builds an empty dataset with one unnamed table. Its seven columns describe a placed
        /// panel: company, DDI, panel kind, PBX link, extension, and the panel's left and top
        /// position. Columns created only from a name hold strings.
        /// </summary>
        internal DataSet Createds()
        {
            var d = new DataSet();
            {
                var dt = new DataTable();
                {
                    var withBlock = dt;
                    withBlock.Columns.Add(new DataColumn("Company"));
                    withBlock.Columns.Add(new DataColumn("DDI"));
                    withBlock.Columns.Add(new DataColumn("Panel"));
                    withBlock.Columns.Add(new DataColumn("ConnectToPBX"));
                    // ' Panel E.g. SipExtension etc
                    withBlock.Columns.Add(new DataColumn("Extension"));
                    withBlock.Columns.Add(new DataColumn("Left"));
                    withBlock.Columns.Add(new DataColumn("Top"));
                }

                // The table is added without a name, so the dataset gives it its default table
                // name.
                d.Tables.Add(dt);
            }

            return d;
        }

        /// <summary>
        /// Converts an IVR database row into a PBX component. A full IVR (isMessage false) gets
        /// eleven buttons, for digits 1 to 9, then 0, then Timeout, plus a "IVR" property row. A
        /// message gets no buttons and a "Message" property row. Both kinds get the Name,
        /// DialExtensions and Timeout parameters. The row must contain every column read here; a
        /// missing column makes DataRow throw an ArgumentException.
        /// </summary>
        internal PBXComponentNAS CreateIVRControlPbx(DataRow IVRRow, bool isMessage)
        {
            // The dataset comes from makeDataset and must provide the Buttons, Properties and
            // Parameters tables used below.
            var ds = makeDataset();
            {
                // Only an IVR reads the ext0 to ext9 and TimeoutExtension columns; a message row
                // needs just ID, Extension, Name, DialExtensions and Timeout.
                if (!isMessage)
                {
                    // ' Add buttons
                    var r = ds.Tables["Buttons"].NewRow();
                    {
                        // ' Dial1
                        r["ID"] = IVRRow["ID"];
                        // Each button row carries a translated label, the IVR column it maps back
                        // to (ColumnName) and that column's current value as its target extension,
                        // so edits can be written back to the matching field.
                        r["Name"] = Tr("Dial 1");
                        r["ColumnName"] = "ext1";
                        r["Extension"] = IVRRow["ext1"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial2
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 2");
                        r["ColumnName"] = "ext2";
                        r["Extension"] = IVRRow["ext2"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial3
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 3");
                        r["ColumnName"] = "ext3";
                        r["Extension"] = IVRRow["ext3"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial4
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 4");
                        r["ColumnName"] = "ext4";
                        r["Extension"] = IVRRow["ext4"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial5
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 5");
                        r["ColumnName"] = "ext5";
                        r["Extension"] = IVRRow["ext5"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial6
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 6");
                        r["ColumnName"] = "ext6";
                        r["Extension"] = IVRRow["ext6"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial7
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 7");
                        r["ColumnName"] = "ext7";
                        r["Extension"] = IVRRow["ext7"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial8
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 8");
                        r["ColumnName"] = "ext8";
                        r["Extension"] = IVRRow["ext8"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial9
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 9");
                        r["ColumnName"] = "ext9";
                        r["Extension"] = IVRRow["ext9"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Dial0
                        r = ds.Tables["Buttons"].NewRow();
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Dial 0");
                        r["ColumnName"] = "ext0";
                        r["Extension"] = IVRRow["ext0"];
                        ds.Tables["Buttons"].Rows.Add(r);
                        // ' Timeout
                        r = ds.Tables["Buttons"].NewRow();
                        // The Timeout button follows the ten digit buttons and maps to
                        // TimeoutExtension, the destination used when no digit is pressed.
                        r["ID"] = IVRRow["ID"];
                        r["Name"] = Tr("Timeout");
                        r["ColumnName"] = "TimeoutExtension";
                        r["Extension"] = IVRRow["TimeoutExtension"];
                        ds.Tables["Buttons"].Rows.Add(r);

                        // add properties
                        r = ds.Tables["Properties"].NewRow();
                        // The Properties row tells CreatePbxComponent which kind of component to
                        // build and the extension it answers on.
                        r["Type"] = "IVR";
                        r["Extension"] = IVRRow["Extension"];
                        ds.Tables["Properties"].Rows.Add(r);
                    }
                }
                else
                {
                    // A message has no digit or timeout buttons, so only its kind and extension
                    // are recorded.
                    var r = ds.Tables["Properties"].NewRow();
                    r["Type"] = "Message";
                    r["Extension"] = IVRRow["Extension"];
                    ds.Tables["Properties"].Rows.Add(r);
                }

                {
                    // ' Name
                    var r = ds.Tables["Parameters"].NewRow();
                    // The Type values "txt" and "chk" mark each parameter as a text value or a
                    // check value; the raw row values are copied unchanged.
                    r["ID"] = IVRRow["ID"];
                    r["Type"] = "txt";
                    r["Name"] = "Name";
                    r["Value"] = IVRRow["Name"];
                    ds.Tables["Parameters"].Rows.Add(r);
                    // ' Dial Extensionds
                    r = ds.Tables["Parameters"].NewRow();
                    r["ID"] = IVRRow["ID"];
                    r["Type"] = "chk";
                    r["Name"] = "DialExtensions";
                    r["Value"] = IVRRow["DialExtensions"];
                    ds.Tables["Parameters"].Rows.Add(r);
                    // ' Timeout
                    r = ds.Tables["Parameters"].NewRow();
                    r["ID"] = IVRRow["ID"];
                    r["Type"] = "txt";
                    r["Name"] = "Timeout";
                    r["Value"] = IVRRow["Timeout"];
                    ds.Tables["Parameters"].Rows.Add(r);
                }
            }

            // The finished dataset is handed to CreatePbxComponent, which builds and returns the
            // control.
            return CreatePbxComponent(ds);
        }

        /// <summary>
        /// Builds a sample call flow of seven components and links them. An incoming number leads
        /// to office hours (8 to 16, Monday to Friday). During open hours calls go to a Welcome
        /// queue that rings the second SIP extension. Outside those hours calls go to a Closed
        /// queue, then to a Closed IVR, which sends calls to the first SIP extension. The control
        /// tree is rebuilt at the end unless the form is still starting.
        /// </summary>
        internal void CreateDemoPBX1()
        {
            // ' Company root
            var dr = CreateNewRow("DDI");
            {
                // Randomize seeds the VB random generator, so each demo gets a different DDI.
                VBMath.Randomize();
                // Rnd returns a value from 0 up to but not including 1, so the DDI falls between
                // 10,000,000 and about 100,000,000. For example, Rnd = 0.5 gives 45,000,000 +
                // 10,000,000 = 55,000,000. It is marked as the default trunk.
                dr["DDI"] = (int)Math.Round(90000000f * VBMath.Rnd() + 10000000f);
                dr["Username"] = "Username";
                dr["isDefaultTrunk"] = true;
            }

            var M0 = CreateDDIcontrolPbx(dr);
            {
                setToolTipPbx(M0);
            }

            dr = CreateNewRow("OpeningHours");
            {
                // The hours and day names are stored as given; their meaning depends on
                // CreateOpeningHourControlPbx.
                dr["FromHour"] = 8;
                dr["ToHour"] = 16;
                dr["FromDay"] = "mon";
                dr["ToDay"] = "fri";
            }

            var M1 = CreateOpeningHourControlPbx(dr);
            {
                setToolTipPbx(M1);
            }

            dr = CreateNewRow("Queues");
            {
                dr["MusicOnHold"] = true;
                dr["Strategy"] = "ringall";
                dr["Name"] = Tr("Welcome");
            }

            var M2 = CreateQueueControlPbx(dr);
            {
                setToolTipPbx(M2);
            }

            dr = CreateNewRow("Queues");
            {
                dr["MusicOnHold"] = false;
                dr["Name"] = Tr("Closed");
                dr["Strategy"] = "ringall";
                // Unlike the Welcome queue, this queue plays no music on hold and sets a Timeout
                // of 17.
                dr["Timeout"] = 17;
            }

            var M3 = CreateQueueControlPbx(dr);
            {
                setToolTipPbx(M3);
            }

            // The IVR is built with isMessage false, so it has the full set of digit and timeout
            // buttons; the first of them is linked further down.
            dr = CreateNewRow("IVR");
            {
                dr["Name"] = Tr("Closed");
            }

            var M4 = CreateIVRControlPbx(dr, false); // ' contains play Message button
            {
                setToolTipPbx(M4);
            }

            dr = CreateNewRow("SIPExtensions");
            {
                VBMath.Randomize();
                // The SIP password is a new GUID with its hyphens removed, a 32-character hex
                // string.
                dr["Password"] = Guid.NewGuid().ToString().Replace("-", "");
                dr["Name"] = "Susan Brown";
            }

            var M5 = CreateSIPExtensionControlPbx(dr);
            {
                dr = CreateNewRow("SIPExtensions");
            }

            {
                VBMath.Randomize();
                dr["Password"] = Guid.NewGuid().ToString().Replace("-", "");
                dr["Name"] = "Peter Green";
            }

            var M6 = CreateSIPExtensionControlPbx(dr);
            {
                setToolTipPbx(M6);
            }

            // Each link is stored three ways: the button's AccessibleDescription holds the
            // target's Extension, the button's Tag holds the target component, and the target's
            // Tag holds the button. Code that follows or removes links relies on all three
            // agreeing.
            foreach (PBXButtonNAS item in M0.Buttons) // DDI
            {
                if (item != null)
                {
                    // Only the first non-null button of the DDI component is linked; the break
                    // stops the loop after it.
                    item.AccessibleDescription = M1.Extension; // M1 is OpeningHours
                    item.Tag = M1;
                    M1.Tag = item;
                    break;
                }
            }

            // Num counts only non-null buttons, so its positions 1 and 2 are the first and second
            // real buttons of the opening-hours component.
            var Num = 0;
            foreach (PBXButtonNAS item in M1.Buttons) // OpeningHours
            {
                if (item != null)
                {
                    Num += 1;
                    if (Num == 2) // Open button
                    {
                        item.AccessibleDescription = M2.Extension; // M2 is Queue Welcome
                        item.Tag = M2;
                        M2.Tag = item;
                    }

                    if (Num == 1) // Closed button
                    {
                        item.AccessibleDescription = M3.Extension; // M3 is Queue Closed
                        item.Tag = M3;
                        M3.Tag = item;
                    }
                }
            }

            Num = 0;
            // In each of the next three loops only the first non-null button is linked; the loops
            // still run over the rest, but Num above 1 changes nothing.
            foreach (PBXButtonNAS item in M2.Buttons) // Queue Welcome
            {
                if (item != null)
                {
                    Num += 1;
                    if (Num == 1)
                    {
                        item.AccessibleDescription = M6.Extension;
                        item.Tag = M6;
                        M6.Tag = item;
                    }
                }
            }

            Num = 0;
            foreach (PBXButtonNAS item in M3.Buttons) // Queue Closed
            {
                if (item != null)
                {
                    Num += 1;
                    if (Num == 1)
                    {
                        item.AccessibleDescription = M4.Extension; // IVR Closed Message
                        item.Tag = M4;
                        M4.Tag = item;
                    }
                }
            }

            // The IVR's first button, Dial 1 in the order CreateIVRControlPbx adds them, sends
            // callers to the first SIP extension.
            Num = 0;
            foreach (PBXButtonNAS item in M4.Buttons) // Play IVR 
            {
                if (item != null)
                {
                    Num += 1;
                    if (Num == 1)
                    {
                        item.AccessibleDescription = M5.Extension;
                        item.Tag = M5;
                        M5.Tag = item;
                    }
                }
            }

            // While isStarting is set the rebuild is skipped; otherwise MakePbxControlTree runs
            // through ThreadSafeInvoker so the tree shows the new components.
            if (!isStarting)
                ThreadSafeInvoker(new Action(MakePbxControlTree));
        }
    }
}
