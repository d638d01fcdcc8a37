using UnityEngine;

public class ColoredComponent : MonoBehaviour {

  //color components messaged by the ShipPainter utility class
  public int primaryColor = -1;
  public int secondaryColor = -1;
	
	// Use this for initialization
	void Start () {
	}

  void ColorPrimary(Color c) {
    if (primaryColor >= 0) {
      renderer.materials[primaryColor].color = c;
    }
  }

  void ColorSecondary(Color c) {
    if (secondaryColor >= 0) {
      renderer.materials[secondaryColor].color = c;
    }
  }

}
