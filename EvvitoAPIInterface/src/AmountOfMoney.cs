namespace Evvito.API.Interface
{
    /// <summary>
    /// An amount in the shipment's currency.
    /// </summary>
    public class AmountOfMoney
    {
        public decimal Amount { get; set; }
    }
}
