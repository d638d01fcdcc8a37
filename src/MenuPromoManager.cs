/*
 * Shows only the first promo whose canView is true and hides every other; for example, false,
 * true, true shows just the second.
 */
using UnityEngine;

public class MenuPromoManager : MonoBehaviour {

  public BaseMenuPromo[] promos;

  private void Start() {
    bool foundPromo = false;
    for (int i = 0; i < promos.Length; i++) {
      if (foundPromo) {
        promos[i].gameObject.SetActive(false);
      } else if (promos[i].canView()) {
        foundPromo = true;
        promos[i].gameObject.SetActive(true);
      } else {
        promos[i].gameObject.SetActive(false);
      }
    }
  }

}
