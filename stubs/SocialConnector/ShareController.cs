// Stand-in for the SocialConnector sharing plugin's ShareController: the share sheet is not here,
// so a share tap is written to the log.
using UnityEngine;

namespace SocialConnector
{
    public class ShareController : MonoBehaviour
    {
        public void OnClickShare()
        {
            Debug.Log("[SocialConnector] share from " + name);
        }
    }
}
