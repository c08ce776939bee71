namespace Evvito.API.Interface
{
    /// <summary>
    /// A label of a package; LabelOrder is its position among the package's labels.
    /// </summary>
    public class Label
    {
        public int LabelOrder { get; set; }
    }
}
