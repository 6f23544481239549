using Quirk.CMS;

/// <summary>
/// Avatar traits and their variants.
/// </summary>
public class TraitsResponse
{
	public TraitRecord[] traits;
	public VariantRecord[] variants;
}
