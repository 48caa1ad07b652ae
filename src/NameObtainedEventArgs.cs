/*
 * Carries one name string as event data, marked scriptable so browser JavaScript handlers can read
 * RealName.
 */
using System;
using System.Windows.Browser;

namespace DrariTor.DNNSilverlightModuleCS_Xap
{
    [ScriptableType()]
    public class NameObtainedEventArgs : EventArgs
    {
        [ScriptableMember()]
        public string RealName { get; set; }

        /// <summary>
        /// The name is stored as given, so null or empty values pass through unchanged.
        /// </summary>
        public NameObtainedEventArgs(string name)
        {
            RealName = name;
        }
    }
}
