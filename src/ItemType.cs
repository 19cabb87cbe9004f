/// <summary>
/// Values follow declaration order and Unity serializes enums as ints, so only append.
/// </summary>
public enum ItemType
{
    //Identitatea numelui tipului de obiectul

    BBQ, SODA, ICE_CREAM, POP_CORN, HOT_DOG, Donut, BAKERY
}
