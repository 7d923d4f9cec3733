/*
 * Static values any script can read or set, kept across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Global
{
  public static bool right;
  public static int TrainSelect;
  public static bool reverse = false;
  public static int Score;
  public static int currentLVL;
}
