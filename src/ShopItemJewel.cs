/// <summary>
/// Shop slot for a jewel: the rhinestone slot, showing the JEWELS items.
/// </summary>
public class ShopItemJewel : ShopItemCirkon
{
}
