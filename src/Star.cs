/*
 * Moves one star from z 400 toward negative z at a random 400–900 units per second, starting from
 * a random x, y spot, and destroys it after two seconds, about 800–1800 units of travel.
 */
using UnityEngine;

/// <summary>
/// 一颗星星的参数
/// </summary>
public class Star : MonoBehaviour
{
    private float SpeedZ;
    private float RotateSpeed;
    private float PosX;
    private float PosY;

    void Start()
    {
        SpeedZ = Random.Range(400f, 900f);
        RotateSpeed = Random.Range(100f, 160f);
        PosX = Random.Range(-150f, 150f);
        PosY = Random.Range(-80f, 200f);
        transform.localPosition = new Vector3(PosX, PosY, 400);
        Destroy(gameObject, 2f);
    }

    void Update()
    {
        transform.localPosition -= Vector3.forward * SpeedZ * Time.deltaTime;
    }
}
