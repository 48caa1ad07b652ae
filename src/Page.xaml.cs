using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using DrariTor.DNNSilverlightModuleCS_Xap.Utilities;


namespace DrariTor.DNNSilverlightModuleCS_Xap
{
    public partial class Page : UserControl
    {

        /// <summary>
        /// Set by the hosting page before any button is clicked. It is the control id for every
        /// server call.
        /// </summary>
        [ScriptableMember()]
        public string CallbackID { get; set; }

        /// <summary>
        /// May be set from script. Hello sends it as "Name", and a successful GetUserInfo for a
        /// logged-in user replaces it with the display name.
        /// </summary>
        [ScriptableMember()]
        public string UserName { get; set; }

        /// <summary>
        /// Raised only for a logged-in user, after the display name is read.
        /// </summary>
        [ScriptableMember()]
        public event EventHandler RealNameObtained;

        //define the delegates
        ClientAPI.ControlMethodDelegate _helloServerSuccessDelegate = null;
        ClientAPI.ControlMethodDelegate _onlineStatusSuccessDelegate = null;
        ClientAPI.ControlMethodDelegate _controlMethodFailDelegate = null;

        public Page()
        {
            InitializeComponent();

            //register the type so that it can be access from JavaScript
            HtmlPage.RegisterScriptableObject("PageJS", this);

            //define the delegates to the callback methods
            _helloServerSuccessDelegate = new ClientAPI.ControlMethodDelegate(this.helloServerSuccess);
            _onlineStatusSuccessDelegate = new ClientAPI.ControlMethodDelegate(this.onlineStatusSuccess);
            _controlMethodFailDelegate = new ClientAPI.ControlMethodDelegate(this.controlMethodCallbackFail);
        }

        private void btnHello_Click(object sender, RoutedEventArgs e)
        {
            // The animation repeats forever, so both the success and the failure callbacks must
            // call Stop.
            AjaxAnimation.Begin();

            //Build the name value pairs to send to the server control
            Dictionary<string, object> args = new Dictionary<string, object> { { "Name", UserName }, { "Description", "Some Desc" } };

            //Call the method, pass in the args and delegates
            ClientAPI.InvokeControlMethod(CallbackID, "Hello", args, _helloServerSuccessDelegate, _controlMethodFailDelegate);
        }

        private void btnOnlineStatus_Click(object sender, RoutedEventArgs e)
        {
            AjaxAnimation.Begin();

            //Call the method and pass in the success and fail delegates
            ClientAPI.InvokeControlMethod(CallbackID, "GetUserInfo", null, _onlineStatusSuccessDelegate, _controlMethodFailDelegate);
        }

        // This method is our success callback function
        // It will receive the results of the method call,
        // The Context,
        // And the Request.
        private void helloServerSuccess(object payload, object context, object request)
        {
            AjaxAnimation.Stop();
            lblMessage.Text = payload.ToString();
        }


        private void onlineStatusSuccess(object payload, object context, object request)
        {
            // Stopped first, so the animation still ends if reading the payload throws.
            AjaxAnimation.Stop();
            // Expects a script object with UserID and DisplayName. Any other shape makes the next
            // lines throw.
            ScriptObject userInfo = payload as ScriptObject;
            int userID = int.Parse(userInfo.GetProperty("UserID").ToString());
            // Zero or a negative id means not logged in.
            if (userID > 0)
            {
                UserName = userInfo.GetProperty("DisplayName").ToString();
                lblMessage.Text = String.Format("Hello {0}, I know who you are!", UserName);

                // If the event was subscribed to, Raise the event. Notify the client!                    
                if (RealNameObtained != null)
                    RealNameObtained(this, new NameObtainedEventArgs(UserName));
            }
            else
                lblMessage.Text = "You are not logged in.  I cannot speak to you!";

        }

        // This method is our fail callback function 
        private void controlMethodCallbackFail(object payload, object context, object request)
        {
            AjaxAnimation.Stop();
            MessageBox.Show("ERROR: " + payload.ToString());
        }
    }
}
