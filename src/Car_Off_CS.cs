/// <summary>
/// A parked car: reused as street furniture is.
/// </summary>
public class Car_Off_CS : UrbanFurniture_CS
{
}
