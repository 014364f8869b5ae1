/*
 * Each frame advances swapRatio, wraps it back below one and flips mode on each wrap, then writes
 * worldSize times swapRatio and mode into every shared material on the attached Renderer.
 */
using UnityEngine;

public class Tester : MonoBehaviour
{
    public float worldSize      = 100.0f;
    public float swapRatio      = 1.0f;
    public bool mode;
    public float debugSpeed     = 1.0f;

    public void UpdateRatio()
    {
        float realRadius = worldSize * swapRatio;

        foreach (var m in GetComponent<Renderer>().sharedMaterials)
        {
            m.SetFloat("Singularity_Distance", realRadius);
            m.SetInt("Current_State", mode ? 1 : 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        swapRatio += Time.deltaTime * debugSpeed;
        if(swapRatio  >= 1.0f)
        {
            // Subtracting one keeps the overshoot, so 1.02 becomes 0.02.
            swapRatio--;
            mode = !mode;
        }
        UpdateRatio();
    }
}
