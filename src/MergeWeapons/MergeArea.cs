/*
 * One slot of the merge board; SetWeaponActive shows or hides its empty-slot image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MergeWeapons
{
	public class MergeArea : MonoBehaviour
	{
		public Image ImageEmptyWeapon;

		public int AreaIndex;

		public void SetWeaponActive(bool bActive)
		{
			ImageEmptyWeapon.gameObject.SetActive(bActive);
		}
	}
}
