using UnityEngine;

/// <summary>
/// The shooter's difficulty, raised by each level as it starts.
/// </summary>
public class ShootAI : MonoBehaviour
{
    public float _difficulty;
}
