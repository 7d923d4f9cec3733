/*
 * Puts the given material on the skinned mesh held in meshObj.
 */
using UnityEngine;

public class MaterialChanger : MonoBehaviour
{
  public SkinnedMeshRenderer meshObj;

  public void ChangeMaterial(Material mat)
  {
    this.meshObj.material = mat;
  }
}
