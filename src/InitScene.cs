/*
 * Builds the level scene for the saved location during Awake: it instantiates that location's
 * prefab and applies its skybox when one is set.
 */
using UnityEngine;

public class InitScene : MonoBehaviour
{
  public int location;
  public LocationData[] locationData;

  private void Awake()
  {
    if (PlayerPrefs.HasKey("Location"))
      this.location = PlayerPrefs.GetInt("Location");
    if (this.locationData.Length <= 0)
      return;
    // An out-of-range location falls back to the last entry, so 5 with three entries becomes 2.
    if (this.location >= this.locationData.Length)
      this.location = this.locationData.Length - 1;
    Instantiate(this.locationData[this.location].levelPrefab);
    if (this.locationData[this.location].skybox == null)
      return;
    RenderSettings.skybox = this.locationData[this.location].skybox;
  }
}
