/*
 * Global car stat arrays, null until assigned, plus the selected car and weapon indices.
 */
using UnityEngine;

public static class Car {
	public static float[] maxHealth = null;
	public static float[] maxSpeed = null;
	public static float[] maxSteer = null;
	public static int selectedCar;
	public static int selectedWeapon;
}
