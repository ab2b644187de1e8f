namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Html
{
    /// <summary>
    /// A text edited as HTML: the editor shows and changes its markup.
    /// </summary>
    public class HtmlTextViewModel : BaseValidateViewModel
    {
        private string textWithHtmlEditorMode;

        /// <summary>
        /// The text with its HTML markup.
        /// </summary>
        public string TextWithHtmlEditorMode
        {
            get => textWithHtmlEditorMode;
            set => SetPropertyValue(ref textWithHtmlEditorMode, value);
        }
    }
}
