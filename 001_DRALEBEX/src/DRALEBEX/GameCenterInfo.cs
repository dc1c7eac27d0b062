/*
 * Plain holder of six string fields, each starting empty rather than null, with no behaviour of
 * its own.
 */
namespace DRALEBEX
{
    public class GameCenterInfo
    {
        public string app_bundle_id = string.Empty;
        public string player_id = string.Empty;
        public string public_key_url = string.Empty;
        public string salt = string.Empty;
        public string signature = string.Empty;
        public string timestamp = string.Empty;
    }
}
