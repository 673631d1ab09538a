namespace AnControls
{
    public partial class HyperlinkButton : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Changing the value only calls NavigateUriPropertyChanged; the metadata sets no layout or
        /// render options, so nothing is invalidated when the URI changes.
        /// </summary>
        private static readonly System.Windows.DependencyProperty NavigateUriProperty =
            System.Windows.DependencyProperty.Register("NavigateUri", typeof(System.Uri), typeof(HyperlinkButton),
            new System.Windows.FrameworkPropertyMetadata(null,
                                                         System.Windows.FrameworkPropertyMetadataOptions.None,
                                                         NavigateUriPropertyChanged));

        public HyperlinkButton()
        {
            InitializeComponent();
        }

        public System.Uri NavigateUri
        {
            get { return (System.Uri)GetValue(NavigateUriProperty); }
            set { SetValue(NavigateUriProperty, value); }
        }

        /// <summary>
        /// Runs on every change of NavigateUri; a click reads the URI when it comes, so nothing
        /// needs doing here.
        /// </summary>
        private static void NavigateUriPropertyChanged(System.Windows.DependencyObject d,
                                                       System.Windows.DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Opens NavigateUri with the system's handler for it; without a URI a click does nothing.
        /// </summary>
        private void UserControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (NavigateUri != null)
                System.Diagnostics.Process.Start(NavigateUri.OriginalString);
        }
    }
}
