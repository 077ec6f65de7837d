/// <summary>
/// The goat character; its speed reaches its playerChild.
/// </summary>
public class Goat_CS : PlayerGeneric_CS
{
}
