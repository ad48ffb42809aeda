namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// Three text slots for a lesson cell that ViewBuilder.BuildEntityLabel renders when a block has no
    /// lesson list.
    /// </summary>
    internal class ContentTemplate
    {
        /// <summary>
        /// Plain accessor pairs with no checks; null is accepted and passed through to rendering.
        /// </summary>
        private string firstText;
        private string secondText;
        private string thirdText;

        public string GetFirstText()
        {
            return this.firstText;
        }

        public void SetFirstText(string value)
        {
            this.firstText = value;
        }

        public string GetSecondText()
        {
            return this.secondText;
        }

        public void SetSecondText(string value)
        {
            this.secondText = value;
        }

        public string GetThirdText()
        {
            return this.thirdText;
        }

        public void SetThirdText(string value)
        {
            this.thirdText = value;
        }
    }
}
