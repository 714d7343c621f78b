/// <summary>
/// The level list's page selector.
/// </summary>
public class SelectType1 : PageSelect
{
}
