using UnityEngine;

/// <summary>
/// A level's objectives, on the level's second child, where LevelStatus looks them up.
/// </summary>
public class Objectives2 : MonoBehaviour
{
}
