/*
 * Syncs weapon ownership from PlayerPrefs. Awake reads the saved currentWeapon index, Start passes
 * it to PlayerWeapons.firstWeapon plus one (a saved 0 gives 1), and Update marks each
 * WeaponBehavior as owned when its key "currentWeapon" plus its index holds 1.
 */
using UnityEngine;

public class GunLockManagemnt : MonoBehaviour {
	public WeaponBehavior[] weaponObje;
	public PlayerWeapons firstWeapon;
	public int currentWeapon;

	// Use this for initialization
	void Awake () {
		firstWeapon =GameObject.FindObjectOfType<PlayerWeapons>();
		currentWeapon = PlayerPrefs.GetInt ("currentWeapon");

	}

	void Start()
	{
		firstWeapon.firstWeapon = currentWeapon + 1;
	}
	// Update is called once per frame
	void Update () {

		for (int i = 0; i < weaponObje.Length; i++) {
			if (PlayerPrefs.GetInt ("currentWeapon" + i) == 1) {
				weaponObje [i].haveWeapon = true;
			} else {
				weaponObje [i].haveWeapon = false;
			}
		} 
	}
}
