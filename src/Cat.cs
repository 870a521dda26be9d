/// <summary>
/// A cat as CatSerializer lists it.
/// </summary>
public class Cat
{
}
