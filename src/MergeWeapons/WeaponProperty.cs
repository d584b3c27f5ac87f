namespace MergeWeapons
{
    /// <summary>
    /// Settings a weapon carries; BaseWeapon only holds it.
    /// </summary>
    public class WeaponProperty
    {
    }
}
