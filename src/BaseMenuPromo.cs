using UnityEngine;

public abstract class BaseMenuPromo : MonoBehaviour {

  public string trackingLocation;

  //will there be a promo available?
  public abstract bool canView();

  //call if the promo is selected
  public abstract void doPromo();

  public abstract string getTrackingId();

  /// <summary>
  /// Tracking is sent before the promo runs, because doPromo may change the scene.
  /// </summary>
  private void OnClick() {
    Track.instance.clickPromo(getTrackingId(), trackingLocation);
    doPromo();
  }

}
