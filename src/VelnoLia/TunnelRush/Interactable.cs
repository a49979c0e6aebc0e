using UnityEngine;

namespace VelnoLia.TunnelRush
{
    /// <summary>
    /// A pickup on the Interactable layer: collected when the craft flies into it.
    /// </summary>
    public class Interactable : MonoBehaviour
    {
        public void OnCollected()
        {
            SoundManager.PlaySfx("Pickup");
            Destroy(gameObject);
        }
    }
}
