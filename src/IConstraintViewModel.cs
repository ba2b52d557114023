/// <summary>
/// One reason why an object is locked, shown in the locked object panel.
/// </summary>
public interface IConstraintViewModel
{
}
