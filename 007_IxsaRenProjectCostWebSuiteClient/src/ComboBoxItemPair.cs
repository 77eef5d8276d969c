namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Represents an item in a combo box.
    /// </summary> 
    public class ComboBoxItemPair<T>
    {
        private T value;
        private string display;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="display">What is shown to the user.</param>
        /// <param name="value">The underlying value.</param>
        public ComboBoxItemPair(string display, T value)
        {
            this.value = value;
            this.display = display;
        }

        public T Value
        {
            get { return value; }
        }

        /// <summary>
        /// Returns what is shown to the user.
        /// </summary>
        public override string ToString()
        {
            // A null display shows as an empty item.
            return display ?? string.Empty;
        }
    }
}
