/*
 * A component holding an inspector-assigned camera Transform; its per-frame Update does no work.
 */
using UnityEngine;

public class BillboardVector2 : MonoBehaviour
{
    public Transform camTransform;
    private void Update()
    {
    }
}
