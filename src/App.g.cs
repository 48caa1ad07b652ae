// What Silverlight's build generates from App.xaml.
using System;

namespace DrariTor.DNNSilverlightModuleCS_Xap
{
    public partial class App
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new Uri("/DNNSilverlightModuleCS_Xap;component/App.xaml", UriKind.Relative));
        }
    }
}
