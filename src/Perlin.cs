using UnityEngine;

/// <summary>
/// Smooth 3-D gradient noise for CrumpleMesh: values in about -1..1 that change gently with the
/// input and repeat every 256 units.
/// </summary>
public class Perlin {

	private int[] p = new int[512];

	public Perlin () {
		System.Random random = new System.Random(0);
		int[] perm = new int[256];
		for (int i = 0; i < 256; i++) perm[i] = i;
		for (int i = 255; i > 0; i--) {
			int j = random.Next(i + 1);
			int t = perm[i]; perm[i] = perm[j]; perm[j] = t;
		}
		for (int i = 0; i < 512; i++) p[i] = perm[i & 255];
	}

	public virtual float Noise (float x, float y, float z) {
		int X = Mathf.FloorToInt(x) & 255, Y = Mathf.FloorToInt(y) & 255, Z = Mathf.FloorToInt(z) & 255;
		x -= Mathf.Floor(x); y -= Mathf.Floor(y); z -= Mathf.Floor(z);
		float u = Fade(x), v = Fade(y), w = Fade(z);
		int A = p[X] + Y, AA = p[A] + Z, AB = p[A + 1] + Z, B = p[X + 1] + Y, BA = p[B] + Z, BB = p[B + 1] + Z;
		return Mathf.Lerp(Mathf.Lerp(Mathf.Lerp(Grad(p[AA], x, y, z), Grad(p[BA], x - 1, y, z), u),
		                             Mathf.Lerp(Grad(p[AB], x, y - 1, z), Grad(p[BB], x - 1, y - 1, z), u), v),
		                  Mathf.Lerp(Mathf.Lerp(Grad(p[AA + 1], x, y, z - 1), Grad(p[BA + 1], x - 1, y, z - 1), u),
		                             Mathf.Lerp(Grad(p[AB + 1], x, y - 1, z - 1), Grad(p[BB + 1], x - 1, y - 1, z - 1), u), v), w);
	}

	private static float Fade (float t) {
		return t * t * t * (t * (t * 6 - 15) + 10);
	}

	private static float Grad (int hash, float x, float y, float z) {
		int h = hash & 15;
		float u = h < 8 ? x : y, v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
		return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
	}
}
