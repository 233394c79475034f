/// <summary>
/// Element numbers as stored in elementChar: 1 nature, 3 water, 4 fire.
/// </summary>
public enum ElementCharacter
{
    Earth = 1,
    Water = 3,
    Fire = 4
}
