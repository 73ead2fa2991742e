/// <summary>
/// Plain record pairing an Id with a Price and Trophy value.
/// </summary>
public class FormaPriceData
{
    public int Id { get; set; }
    public int Price { get; set; }
    public int Trophy { get; set; }
}
