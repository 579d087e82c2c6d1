/*
 * Runs a garage screen where the player picks one of 20 car skins and one of 20 egg skins. Unlock
 * flags, the coin balance and the two current choices are kept in PlayerPrefs. Start reads that
 * saved state once to hide the lock and price on owned buttons, tick the saved choice and apply
 * its texture to the shared material. After that, the button handlers ChangeCarTexture and
 * ChangeEggTexture either charge 200 coins to unlock a locked slot or just select an owned one,
 * then write the result back. A car change plays a three-stage LeanTween slide (out, jump, back
 * in) chained through completion callbacks, and the texture swap happens in the middle stage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MonoBehaviour that links the shop buttons, the preview Car and Egg objects and their materials.
/// Each button GameObject must be named with its 1-based slot number and must have children called
/// Lock, CoinAndValue and RightTick. Transform.Find returns null for a missing child, so the
/// following .gameObject access would throw.
/// </summary>
public class CarEggTextureControl : MonoBehaviour
{

    /// <summary>
    /// Materials whose mainTexture is swapped to reskin the preview models. Changing mainTexture on
    /// a shared material asset affects every renderer that uses it.
    /// </summary>
    public Material CarMaterial;
    public Material EggMaterial;

    /// <summary>
    /// Textures are indexed by slot minus one, so slot 1 uses element 0. Both arrays are indexed up
    /// to 19 and need at least 20 entries.
    /// </summary>
    public Texture[] CarTextures;
    public Texture[] EggTextures;

    /// <summary>
    /// Preview objects moved by the tweens. Car must also have a Rigidbody, because isMoveFalse
    /// calls GetComponent&lt;Rigidbody&gt;() on it without checking.
    /// </summary>
    public GameObject Car, Egg;
    /// <summary>
    /// Button lists in slot order. Element n - 1 must be the button for slot n, because the startup
    /// checks index them by position while the click handlers read the slot from the button's name.
    /// </summary>
    public GameObject[] CarAllButtons;
    public GameObject[] EggAllButtons;

    /// <summary>
    /// UI object shaken horizontally when a purchase is refused. setOriginPositionScore snaps it
    /// back to local x 0, so that is taken to be its resting position.
    /// </summary>
    public GameObject TotalCoinsText;

    /// <summary>
    /// Static handle to this component. If more than one instance wakes, the one that woke last is
    /// the one stored here.
    /// </summary>
    public static CarEggTextureControl Instance;

    /// <summary>
    /// True from the start of a car slide until isMoveFalse runs. It stops a second tap from
    /// starting another tween chain on top of the running one.
    /// </summary>
    bool isMoving = false;
    /// <summary>
    /// 1-based car slot from the latest tap. MoveAgain reads this field when its callback fires,
    /// not when the tap happens. A tap during the outbound slide therefore changes which texture is
    /// applied.
    /// </summary>
    int carPosition = 13;
    
    /// <summary>
    /// Awake runs before Start, so Instance is already set before the saved state is applied.
    /// </summary>
    void Awake() {
        Instance = this;
    }


    /// <summary>
    /// Restores the saved selections once when the component starts. Later changes come only from
    /// the click handlers.
    /// </summary>
    public void Start()
    {

        // The car and egg checks are independent. Each one touches only its own buttons, textures
        // and material.
        CheckForActiveCar();
        CheckForActiveEgg();

    }

    /// <summary>
    /// Walks slots 1 to 20, using flag keys Constant.c1 to Constant.c20 and the selected slot in
    /// Constant.currentcar. Slot n maps to CarAllButtons[n - 1] and CarTextures[n - 1]. Because
    /// currentcar holds one number, at most one slot can match. If that slot is not unlocked, or
    /// nothing matches, no tick is set here and the material keeps the texture it already had.
    /// </summary>
    void CheckForActiveCar() {

        // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved data the slot stays
        // locked and keeps its price display.
        if (PlayerPrefs.GetInt(Constant.c1).Equals(1))
        {
            // An owned slot shows neither the padlock nor the coin price. This is also the state
            // ChangeCarTexture checks: it treats a button as locked only if its Lock child is
            // active in the hierarchy.
            CarAllButtons[0].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[0].transform.Find("CoinAndValue").gameObject.SetActive(false);

            // A slot is selected only if it is also owned. A saved currentcar of 1 with the c1
            // flag unset leaves every tick as set in the scene.
            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(1))
            {
                // Clears every tick before setting one, so only one car button shows as selected
                // at a time.
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                // The tick and the texture together show the restored selection. The same two
                // steps repeat for every slot below, sometimes in the opposite order, which makes
                // no difference.
                CarAllButtons[0].transform.Find("RightTick").gameObject.SetActive(true);
                CarMaterial.mainTexture = CarTextures[0];
            }
        }


        // Same pattern as slot 1, shifted by one: flag c2, current value 2, index 1.
        if (PlayerPrefs.GetInt(Constant.c2).Equals(1))
        {
            CarAllButtons[1].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[1].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(2))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                CarAllButtons[1].transform.Find("RightTick").gameObject.SetActive(true);
                CarMaterial.mainTexture = CarTextures[1];
            }
        }


        if (PlayerPrefs.GetInt(Constant.c3).Equals(1))
        {
            CarAllButtons[2].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[2].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(3))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[2];
                CarAllButtons[2].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c4).Equals(1))
        {
            CarAllButtons[3].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[3].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(4))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[3];
                CarAllButtons[3].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c5).Equals(1))
        {
            CarAllButtons[4].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[4].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(5))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[4];
                CarAllButtons[4].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c6).Equals(1))
        {
            CarAllButtons[5].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[5].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(6))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[5];
                CarAllButtons[5].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c7).Equals(1))
        {
            CarAllButtons[6].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[6].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(7))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[6];
                CarAllButtons[6].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c8).Equals(1))
        {
            CarAllButtons[7].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[7].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(8))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[7];
                CarAllButtons[7].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c9).Equals(1))
        {
            CarAllButtons[8].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[8].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(9))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[8];
                CarAllButtons[8].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c10).Equals(1))
        {
            CarAllButtons[9].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[9].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(10))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[9];
                CarAllButtons[9].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c11).Equals(1))
        {
            CarAllButtons[10].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[10].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(11))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[10];
                CarAllButtons[10].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c12).Equals(1))
        {
            CarAllButtons[11].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[11].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(12))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[11];
                CarAllButtons[11].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c13).Equals(1))
        {
            CarAllButtons[12].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[12].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(13))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[12];
                CarAllButtons[12].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c14).Equals(1))
        {
            CarAllButtons[13].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[13].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(14))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[13];
                CarAllButtons[13].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c15).Equals(1))
        {
            CarAllButtons[14].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[14].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(15))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[14];
                CarAllButtons[14].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c16).Equals(1))
        {
            CarAllButtons[15].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[15].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(16))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[15];
                CarAllButtons[15].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c17).Equals(1))
        {
            CarAllButtons[16].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[16].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(17))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[16];
                CarAllButtons[16].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c18).Equals(1))
        {
            CarAllButtons[17].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[17].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(18))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[17];
                CarAllButtons[17].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.c19).Equals(1))
        {
            CarAllButtons[18].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[18].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(19))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[18];
                CarAllButtons[18].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        // Last car slot: flag c20, current value 20, index 19. Slots above 20 are not restored by
        // this method.
        if (PlayerPrefs.GetInt(Constant.c20).Equals(1))
        {
            CarAllButtons[19].transform.Find("Lock").gameObject.SetActive(false);
            CarAllButtons[19].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentcar).Equals(20))
            {
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }
                CarMaterial.mainTexture = CarTextures[19];
                CarAllButtons[19].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }



    }

    /// <summary>
    /// This is the egg counterpart of CheckForActiveCar. Slot n maps to EggAllButtons[n - 1] and
    /// EggTextures[n - 1], the unlock flags from Constant.e1 to Constant.e20, and the selected slot
    /// from Constant.currentegg. EggAllButtons and EggTextures also need at least 20 entries.
    /// </summary>
    void CheckForActiveEgg()
    {

        // Egg slot 1. The logic matches the car version, with currentegg and EggMaterial in place
        // of currentcar and CarMaterial.
        if (PlayerPrefs.GetInt(Constant.e1).Equals(1))
        {
            EggAllButtons[0].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[0].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(1))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[0];
                EggAllButtons[0].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }


        if (PlayerPrefs.GetInt(Constant.e2).Equals(1))
        {
            EggAllButtons[1].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[1].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(2))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[1];
                EggAllButtons[1].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e3).Equals(1))
        {
            EggAllButtons[2].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[2].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(3))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[2];
                EggAllButtons[2].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e4).Equals(1))
        {
            EggAllButtons[3].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[3].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(4))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[3];
                EggAllButtons[3].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e5).Equals(1))
        {
            EggAllButtons[4].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[4].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(5))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[4];
                EggAllButtons[4].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e6).Equals(1))
        {
            EggAllButtons[5].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[5].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(6))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[5];
                EggAllButtons[5].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e7).Equals(1))
        {
            EggAllButtons[6].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[6].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(7))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[6];
                EggAllButtons[6].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e8).Equals(1))
        {
            EggAllButtons[7].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[7].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(8))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[7];
                EggAllButtons[7].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e9).Equals(1))
        {
            EggAllButtons[8].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[8].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(9))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[8];
                EggAllButtons[8].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e10).Equals(1))
        {
            EggAllButtons[9].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[9].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(10))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[9];
                EggAllButtons[9].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e11).Equals(1))
        {
            EggAllButtons[10].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[10].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(11))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[10];
                EggAllButtons[10].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e12).Equals(1))
        {
            EggAllButtons[11].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[11].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(12))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[11];
                EggAllButtons[11].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e13).Equals(1))
        {
            EggAllButtons[12].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[12].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(13))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[12];
                EggAllButtons[12].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e14).Equals(1))
        {
            EggAllButtons[13].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[13].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(14))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[13];
                EggAllButtons[13].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e15).Equals(1))
        {
            EggAllButtons[14].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[14].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(15))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[14];
                EggAllButtons[14].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e16).Equals(1))
        {
            EggAllButtons[15].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[15].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(16))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[15];
                EggAllButtons[15].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e17).Equals(1))
        {
            EggAllButtons[16].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[16].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(17))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[16];
                EggAllButtons[16].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e18).Equals(1))
        {
            EggAllButtons[17].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[17].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(18))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[17];
                EggAllButtons[17].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt(Constant.e19).Equals(1))
        {
            EggAllButtons[18].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[18].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(19))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[18];
                EggAllButtons[18].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

        // Last egg slot: flag e20, current value 20, index 19.
        if (PlayerPrefs.GetInt(Constant.e20).Equals(1))
        {
            EggAllButtons[19].transform.Find("Lock").gameObject.SetActive(false);
            EggAllButtons[19].transform.Find("CoinAndValue").gameObject.SetActive(false);

            if (PlayerPrefs.GetInt(Constant.currentegg).Equals(20))
            {
                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                EggMaterial.mainTexture = EggTextures[19];
                EggAllButtons[19].transform.Find("RightTick").gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Empty per-frame hook. All behaviour here is driven by button clicks and tween completion
    /// callbacks.
    /// </summary>
    void Update()
    {
        
    }

    /// <summary>
    /// Click handler for a car button, which is passed in as v. A locked slot costs 200 coins. With
    /// enough coins it is bought, selected and animated; otherwise the coin display shakes. An
    /// unlocked slot is just selected and animated. In both cases the texture itself is applied
    /// later, by MoveAgain.
    /// </summary>
    public void ChangeCarTexture(GameObject v)
    {


        // Plays the button sound before anything else, so it also plays when the purchase is
        // refused.
        BGSound.Instance.BTEffect();
        // Reads the slot from the button's name. For a button named "5", carPosition becomes 5,
        // which later selects CarTextures[4]. If the name is not an integer, TryParse writes 0.
        int.TryParse(v.transform.gameObject.name.ToString(), out carPosition);

        // Uses the visibility of the Lock child as the ownership test. It does not read the
        // PlayerPrefs flag again.
        if (v.transform.Find("Lock").gameObject.activeInHierarchy)
        {
            // Exactly 200 coins is enough and leaves a balance of 0; 150 goes to the shake branch.
            if (PlayerPrefs.GetInt(Constant.Coin) >= 200)
            {
                // The coins are deducted even if a slide is already running and no new tween
                // starts.
                PlayerPrefs.SetInt(Constant.Coin, PlayerPrefs.GetInt(Constant.Coin) - 200);

                // Starts the tween chain only when none is running. Otherwise the running chain's
                // MoveAgain picks up the new carPosition.
                if (!isMoving)
                {
                    isMoving = true;
                    // Stage one: both objects slide left over 0.25 s, and the car's completion
                    // triggers MoveAgain. The egg tween has no callback, so the car's timing alone
                    // drives the chain.
                    LeanTween.moveX(Car, -8.7f, 0.25f).setOnComplete(MoveAgain);
                    LeanTween.moveX(Egg, -7.6f, 0.25f);
                }

                // Moves the selection tick to the clicked button straight away, without waiting
                // for the tween.
                foreach (var item in CarAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                v.transform.Find("RightTick").gameObject.SetActive(true);

                // Marks the button as owned on screen to match the flag written next.
                v.transform.Find("Lock").gameObject.SetActive(false);
                v.transform.Find("CoinAndValue").gameObject.SetActive(false);
                // The unlock flag key is built as "c" plus the slot number, for example "c5".
                PlayerPrefs.SetInt("c" + carPosition, 1);
                // Saves the new choice so that CheckForActiveCar restores it on the next Start.
                PlayerPrefs.SetInt(Constant.currentcar, carPosition);
            }
            else
            {
                // Too few coins: shakes the coin text toward local x -65 for 0.3 s, then
                // setOriginPositionScore puts it back. Nothing is charged or saved.
                LeanTween.moveLocalX(TotalCoinsText, -65, 0.3f).setEase(LeanTweenType.easeShake).setOnComplete(setOriginPositionScore);
            }


        }
        else
        {
            // Owned slot: no coins change hands, only the tick, the tween and the saved current
            // car.
            foreach (var item in CarAllButtons)
            {
                item.transform.Find("RightTick").gameObject.SetActive(false);
            }

            if (!isMoving)
            {
                isMoving = true;
                LeanTween.moveX(Car, -8.7f, 0.25f).setOnComplete(MoveAgain);
                LeanTween.moveX(Egg, -7.6f, 0.25f);
            }

            // Unlike the purchase branch, the saved selection is written before the tick is moved.
            // The order does not affect the result.
            PlayerPrefs.SetInt(Constant.currentcar, carPosition);
            v.transform.Find("RightTick").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stage two, reached when the car's outbound slide completes. Both objects jump off to the
    /// right instantly, and the texture is swapped while the car is off screen.
    /// </summary>
    void MoveAgain()
    {
        // A zero-duration tween places the car at x 6.1. Its completion callback starts the return
        // slide in MoveAgain2.
        LeanTween.moveX(Car, 6.1f, 0).setOnComplete(MoveAgain2);
        // Uses the current value of carPosition, so the latest tap wins. A carPosition of 0 or
        // above 20 gives an index outside the array.
        CarMaterial.mainTexture = CarTextures[carPosition - 1];
        LeanTween.moveX(Egg, 7.1f, 0);
    }

    /// <summary>
    /// Stage three: both objects slide back in over 0.25 s, the car to x -0.72 and the egg to -0.4.
    /// The car's completion calls isMoveFalse.
    /// </summary>
    void MoveAgain2()
    {
        LeanTween.moveX(Car, -0.72f, 0.25f).setOnComplete(isMoveFalse);
        LeanTween.moveX(Egg, -0.4f, 0.25f);
    }

    /// <summary>
    /// Ends the chain and clears isMoving so the next tap can start a new slide.
    /// </summary>
    void isMoveFalse()
    {
        isMoving = false;
        // Snaps both objects to fixed resting positions, which replaces where the tween left them.
        // A Vector2 assigned to position converts to a Vector3 with z set to 0.
        Car.transform.position = new Vector2(-0.81f, 10.44f);
        Egg.transform.position = new Vector2(0.32f, 11.22f);
        // Resets the car to a -90 degree turn about Y and the egg to no rotation, undoing any turn
        // they picked up while moving.
        Car.transform.rotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
        Egg.transform.rotation = Quaternion.identity;

        Car.GetComponent<Rigidbody>().AddForce(Vector3.zero, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Click handler for an egg button, mirroring the car handler at the same 200-coin price. It
    /// has no slide: the texture changes at once and the egg gets a punch-scale tween. It does not
    /// check or set isMoving.
    /// </summary>
    public void ChangeEggTexture(GameObject v)
    {

        BGSound.Instance.BTEffect();
        // Reads the slot from the button name into a local variable. A button named "3" selects
        // EggTextures[2] and writes the key "e3".
        int.TryParse(v.transform.gameObject.name.ToString(), out int egg);

        // Same ownership test as for cars: an active Lock child means the slot is not owned yet.
        if (v.transform.Find("Lock").gameObject.activeInHierarchy)
        {
            if (PlayerPrefs.GetInt(Constant.Coin) >= 200)
            {

                // The texture is applied before the coins are deducted. Both happen in the same
                // call, so no frame shows one change without the other.
                EggMaterial.mainTexture = EggTextures[egg - 1];

                foreach (var item in EggAllButtons)
                {
                    item.transform.Find("RightTick").gameObject.SetActive(false);
                }

                // Deducts the price once. The check above guarantees the balance cannot go below 0
                // here.
                PlayerPrefs.SetInt(Constant.Coin, PlayerPrefs.GetInt(Constant.Coin) - 200);

                // A one-second punch ease toward unit scale makes the egg bounce as feedback.
                LeanTween.scale(Egg, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.punch);

                v.transform.Find("RightTick").gameObject.SetActive(true);

                v.transform.Find("Lock").gameObject.SetActive(false);
                v.transform.Find("CoinAndValue").gameObject.SetActive(false);

                // The unlock key is "e" plus the slot number, parallel to the "c" keys for cars.
                PlayerPrefs.SetInt("e" + egg, 1);
                PlayerPrefs.SetInt(Constant.currentegg, egg);
            }
            else
            {
                // Same refusal feedback as for cars. Nothing is charged, unlocked or selected.
                LeanTween.moveLocalX(TotalCoinsText, -65, 0.3f).setEase(LeanTweenType.easeShake).setOnComplete(setOriginPositionScore);
            }
        }
        else
        {

            // Owned egg: clears every tick, bounces the egg, applies the texture and saves the
            // choice.
            foreach (var item in EggAllButtons)
            {
                item.transform.Find("RightTick").gameObject.SetActive(false);
            }

            LeanTween.scale(Egg, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.punch);

            EggMaterial.mainTexture = EggTextures[egg - 1];
            PlayerPrefs.SetInt(Constant.currentegg, egg);

            v.transform.Find("RightTick").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Completion callback for the shake. A zero-duration tween returns the coin text to local x 0,
    /// the resting position the shake starts from.
    /// </summary>
    void setOriginPositionScore()
    {
        LeanTween.moveLocalX(TotalCoinsText, 0, 0);
    }

    
}
