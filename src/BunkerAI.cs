using UnityEngine;

/// <summary>
/// A fellow bunker site: empty until built, then it shoots by itself.
/// </summary>
public class BunkerAI : Bunker {
}
