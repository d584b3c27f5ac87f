using UnityEngine;
using UnityEngine.UI;


namespace MergeWeapons
{
	/// <summary>
	/// Holds references to the managers and has no behaviour of its own.
	/// </summary>
	public class InputManager : MonoBehaviour
	{
		public MonsterManager monsterManager;

		public EquipmentManager equipmentManager;

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}
	}
}
