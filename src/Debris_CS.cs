/// <summary>
/// A broken building's debris: a pooled one-shot effect.
/// </summary>
public class Debris_CS : BuildingsPartilesCollision_CS
{
}
