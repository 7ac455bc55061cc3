/*
 * Supplies a default host for the controls in this namespace that does nothing. Translation
 * returns the key unchanged, notifications are ignored, every feature flag is false, there is no
 * main form and registry reads return an empty string. The controls call the shared static Default
 * instance, so a host can assign a subclass that overrides these virtual members.
 */
using System;
using System.Windows.Forms;


namespace elbeLix
{
    /// <summary>
    /// Drivate contorls in this namespace which provide translatipn and customized desktop notification
    /// </summary>
    public class IRadMainProvider
    {
        /// <summary>
        /// Mutable and shared: callers read it at call time, so reassigning it only affects lookups
        /// made after the assignment.
        /// </summary>
        public static IRadMainProvider Default = new IRadMainProvider();

        public virtual string GetTrans(string key)
        {
            return key;
        }
        public virtual void ShowDesktopNotification(string caption, string text)
        { 
        
        }

        public virtual Form MainForm
        {
           get { 
               return null;
           }
        }

        public virtual bool PivotExportVisualSettings
        {
            get
            {
                return false;
            }

        }

        public virtual bool IntelligentSearch
        {
            get { return false; }
        }

        public virtual bool PivotTabularCompact
        {
            get
            {
                return false;
            }
        }

        public virtual bool PivotTotalRowPositionFirstLast
        {
            get
            {
                return false;
            }
        }

        public virtual bool PivotShowGraph
        {
            get
            {
                return false;
            }
        }


        public virtual void BeginInvoke(Action act)
        {
            // Runs the action synchronously on the calling thread; nothing is queued or marshaled.
            act.Invoke();
        }

        public virtual bool IsHtml(string text) 
        {
            return false;
        }

        public virtual void RefreshCompanyList()
        { 
        
        }

        public virtual string ReadFromRegistry(string name)
        {
            return string.Empty;
        }
    }
}
