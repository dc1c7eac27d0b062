/*
 * Drives client UI and network handling by hand. DoUpdate checks keys on every update. The helper
 * methods fill protocol messages with sample values and hand them to BridgeMatch or BridgeZone
 * Test with a numeric message id, or dispatch panel commands through PanelEvents.notifier with a
 * payload or null.
 */
using proto;
using UnityEngine;
namespace DRALEBEX
{
    public class TestCaseUI : TestBase
    {
        void Start()
        {
            InitEvent();
        }

        private void InitEvent()
        {
        }
        int progress = 0;
        uint curProcess;
        /// <summary>
        /// Runs the base update first. UpArrow pushes a world message, and F6 feeds a rune level-up
        /// response for profession 1 and color 1.
        /// </summary>
        protected override void DoUpdate()
        {
            base.DoUpdate();
            CheckNetWork();

            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                SimpleSingleton<WorldMessage>.Instance.AddWorldMessage("大喇叭测试消息。。。", 2, 2u, 0, 0, string.Empty);
            }

            if (Input.GetKeyDown(KeyCode.F6))
            {
                TestLevelUpRuneRsp(1, 1, 20);
            }

            if (Input.GetKeyDown(KeyCode.X))
            {
            }
        }

        /// <summary>
        /// Feeds an empty hero-selection confirmation to BridgeMatch under id 1026, the id after
        /// the 1025 used by PlayerSelectHero.
        /// </summary>
        void PlayerSelectedHeroOver(short sid)
        {
            GameSelectHeroConfirm req = new GameSelectHeroConfirm();
            SimpleSingleton<BridgeMatch>.Instance.Test(1026, req);
        }

        /// <summary>
        /// Sends a freshly built final report with default fields to the competitive result panel.
        /// </summary>
        private void ShowCompetitiveResultView()
        {
            ClientGameFinalReport gameResult = new ClientGameFinalReport();
            PanelEvents.notifier.DispatchCmd("PANEL_COMPETITIVE_RESULT", gameResult);
        }

        void TestError()
        {
        }

        /// <summary>
        /// The local player is both attacker and victim: each id is the player's own match_role.sid
        /// cast to int. The death action time is 50 and the skill is 10.
        /// </summary>
        void TestPlayerDead()
        {
            DeadMsg attackMsg = new DeadMsg();
            attackMsg.AttackerID = (int)SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo.match_role.sid;     //攻击者ID
            attackMsg.DeaderID = (int)SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo.match_role.sid;//被击者ID
            attackMsg.DeathActionTime = 50;
            attackMsg.SkillID = 10;
            PanelEvents.notifier.DispatchCmd("ENTITY_PLAYER_DEAD", attackMsg);
        }

        //从客户端本地抄过来的
        void PlayerSelectHero(short sid, uint heroId)
        {
            // Only the hero id is set in the request, which is fed to BridgeMatch under id 1025.
            GameSelectHero req = new GameSelectHero();
            req.hero_id = heroId;
            SimpleSingleton<BridgeMatch>.Instance.Test(1025, req);
        }

        /// <summary>
        /// Simulates the end of a game won by team 1, fed under id 11006.
        /// </summary>
        void TestBattleOver()
        {
            GameNotifyGameEnd req = new GameNotifyGameEnd();
            req.win_team = 1;
            SimpleSingleton<BridgeMatch>.Instance.Test(11006, req);
        }
        /// <summary>
        /// Starts scene loading with two roles: sid 300 playing hero 2 and sid 400 playing hero 1,
        /// fed under id 11002.
        /// </summary>
        void TestEnterLoadScenePanel()
        {
            GameNotifyLoadBegin req = new GameNotifyLoadBegin();
            PbBattleGameRole role1 = new PbBattleGameRole();
            role1.sid = 300;
            role1.hero_id = 2;
            PbBattleGameRole role2 = new PbBattleGameRole();
            role2.sid = 400;
            role2.hero_id = 1;
            req.role_list.Add(role1);
            req.role_list.Add(role2);
            SimpleSingleton<BridgeMatch>.Instance.Test(11002, req);
        }
        /// <summary>
        /// Closes the progress panel with a null payload, the same way TestShowMainPanle opens the
        /// main panel.
        /// </summary>
        void TestShowBattleScene()
        {
            PanelEvents.notifier.DispatchCmd("PANEL_CLOSE_PROGRESS", null);
        }


        void TestShowMainPanle()
        {
            PanelEvents.notifier.DispatchCmd("PANEL_MAIN_OPEN", null);
        }

        /// <summary>
        /// Fakes an invitation to game mode 3004 that appears to come from the player's own uid,
        /// fed to BridgeZone under id 12295.
        /// </summary>
        void TestInvitate()
        {
            ClientInviteMatchNofify req = new ClientInviteMatchNofify();
            req.game_mode = 3004u;
            req.from_uid = GameConfig.uid;
            SimpleSingleton<BridgeZone>.Instance.Test(12295u, req);
        }

        void TestShowWorldMessage(string message, int count)
        {
            UIGlobalFunction.Instance.ShowWorldMessage(message, count, 0, 0, 0, string.Empty);
        }

        /// <summary>
        /// Sends two requests, each with its request and reply ids (786432/786433 and
        /// 655360/655361). It then sets timeouts of 10 and 20 that feed empty responses under the
        /// matching reply ids 786433 and 655361.
        /// </summary>
        void TestNetDelay()
        {
            proto.GetSocialInfoReq req = new proto.GetSocialInfoReq();
            NetworkManagerSend.Instance.SendCmd(786432u, 786433u, req);

            proto.InfoRoleIconInfoMGetReq infoReq = new proto.InfoRoleIconInfoMGetReq();
            NetworkManagerSend.Instance.SendCmd(655360u, 655361u, infoReq);

            GlobalLogic.gTimer.SetTimeout(TestNetRspDelay, 10f);
            GlobalLogic.gTimer.SetTimeout(TestNetRspDelay2, 20f);
        }

        /// <summary>
        /// Stores a level-up report, level 6 to 12 and rune pages 9 to 16, in PlayerInfo before the
        /// PanelLevelUpNote panel is shown.
        /// </summary>
        private void ShowLevelUpPanel()
        {
            var report = new ClientPushAddLevel();
            if (report != null)
            {
                report.new_level = 12;
                report.old_level = 6;
                report.new_rune_page_count = 16;
                report.old_rune_page_count = 9;
                SimpleSingleton<DataManager>.Instance.PlayerInfo.LevelUpNoteData = report;
                UIPanelManager.ShowPanelByCanvas2("PanelLevelUpNote", null);
            }
        }

        /// <summary>
        /// Builds a rune level-up response whose result code ret is 0 and feeds it to BridgeZone
        /// under id 131157.
        /// </summary>
        void TestLevelUpRuneRsp(uint occupation, uint ColorType, uint targetLevel)
        {
            RuneV3LevelUpRsp rsp = new RuneV3LevelUpRsp();
            rsp.profession = occupation;
            rsp.rune_color = ColorType;
            rsp.ret = new proto.Ret();
            rsp.ret.ret = 0;
            SimpleSingleton<BridgeZone>.Instance.Test(131157u, rsp);
        }

        //网络回应延时
        void TestNetRspDelay(TimeoutInfo t)
        {
            proto.GetSocialInfoRsp rsp = new proto.GetSocialInfoRsp();
            SimpleSingleton<BridgeZone>.Instance.Test(786433u, rsp);
        }
        void TestNetRspDelay2(TimeoutInfo t)
        {
            proto.InfoRoleIconInfoMGetRsp infoReq = new proto.InfoRoleIconInfoMGetRsp();
            SimpleSingleton<BridgeZone>.Instance.Test(655361u, infoReq);
        }

        void CheckNetWork()
        {
        }
    }
}
