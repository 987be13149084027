using UnityEngine;

public class tester : MonoBehaviour
{
    public Transform orb;
    public float radius = 0;
    public Transform pivot;
    // Start is called before the first frame update
    void Start()
    {
        
        // Overwrites any inspector-assigned pivot with the orb's own transform.
        pivot = orb.transform;
        transform.parent = pivot;
        transform.position += Vector3.up * radius;
    }

    // Update is called once per frame
    void Update()
    {

        Vector3 dir = Camera.main.WorldToScreenPoint(orb.position);
        dir = Input.mousePosition - dir;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        pivot.position = orb.position;
        // Atan2 measures from +x; subtracting 90 aims the pivot's local up axis at the pointer.
        pivot.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
    }
}
