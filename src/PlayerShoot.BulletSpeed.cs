/*
 * Declares a public bullet speed, defaulting to 200, editable in the inspector.
 */
using System.Collections;
using UnityEngine;

public partial class PlayerShoot : MonoBehaviour
{
    public float bulletSpeed = 200f; // 子弹飞行速度
}
