// What Silverlight's build generates from Page.xaml.
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DrariTor.DNNSilverlightModuleCS_Xap
{
    public partial class Page
    {
        internal Storyboard AjaxAnimation;
        internal TextBlock lblMessage;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new Uri("/DNNSilverlightModuleCS_Xap;component/Page.xaml", UriKind.Relative));
            AjaxAnimation = (Storyboard)FindName("AjaxAnimation");
            lblMessage = (TextBlock)FindName("lblMessage");
        }
    }
}
