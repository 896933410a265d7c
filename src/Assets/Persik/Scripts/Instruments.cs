/// <summary>
/// The styling tools and accessories, each named by one value.
/// </summary>
public enum Instruments
{
    grow,
    scissors,
    paint,
    shawe,
    shower,
    straight,
    screw,
    dryer,
    comb,
    towel,
    shampoo,
    elixir,
    accessoryBusi,
    accesoryBant,
    accessoryGlasses
}
