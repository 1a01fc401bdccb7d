/*
 * Holds five string fields for a label, including its id, customer id, name and color.
 */
namespace DalmeRex.common
{
    internal class DataLabel
    {
        public string NccLabelId { get; set; }
        public string CustomerId { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public string RegTm { get; set; }
    }
}
