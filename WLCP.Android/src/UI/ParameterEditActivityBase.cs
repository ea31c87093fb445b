/*
 * Base activity for parameter edit screens. OnCreate loads a shared layout with confirm and cancel
 * buttons and text views for the parameter name, description and help text, and labels the buttons
 * from AppResources. Each view is looked up on first use and cached. The protected binding fields
 * are left for derived activities to assign.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using WLCP.Common.Resources;

namespace WLCP.Android.UI
{
    [Activity(Label = "ParameterEditActivityBase")]
    public class ParameterEditActivityBase : SideMenuActivityBase
    {
        private Button _confirmButton;

        /// <summary>
        /// The ?? cache stores only a found view. A lookup that returns null, such as one made
        /// before SetContentView, is retried on the next access.
        /// </summary>
        protected Button ConfirmButton =>
            _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.ParameterConfirmButton));

        private Button _cancelButton;

        protected Button CancelButton =>
            _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.ParameterCancelButton));

        private TextView _paramNameTitleTextView;

        protected TextView ParamNameTitleTextView =>
            _paramNameTitleTextView ?? (_paramNameTitleTextView = FindViewById<TextView>(Resource.Id.ParameterEditTitle));

        private TextView _paramInfoTitleTextView;

        protected TextView ParamInfoTitleTextView =>
            _paramInfoTitleTextView ?? (_paramInfoTitleTextView = FindViewById<TextView>(Resource.Id.ParameterEditDescription));

        private TextView _paramHelpTextTextView;

        protected TextView ParamHelpTextTextView =>
            _paramHelpTextTextView ?? (_paramHelpTextTextView = FindViewById<TextView>(Resource.Id.ParameterEditHelpText));

        /// <summary>
        /// None of these bindings are assigned here. Derived activities create them and keep them
        /// referenced through these fields.
        /// </summary>
        protected GalaSoft.MvvmLight.Helpers.Binding TitleBinding;

        protected GalaSoft.MvvmLight.Helpers.Binding SubTitleBinding;

        protected GalaSoft.MvvmLight.Helpers.Binding ParamNameTitleBinding;

        protected GalaSoft.MvvmLight.Helpers.Binding ParamInfoTitleBinding;

        protected GalaSoft.MvvmLight.Helpers.Binding ParamHelpTextBinding;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Derived activities that call base.OnCreate get this layout. Any later SetContentView
            // would replace the views the properties above look up.
            SetContentView(Resource.Layout.ParameterEditLayoutBase);
            // The texts are set once in OnCreate and are not bound.
            ConfirmButton.Text = AppResources.General_Confirm;
            CancelButton.Text = AppResources.General_Cancel;
        }
    }
}
