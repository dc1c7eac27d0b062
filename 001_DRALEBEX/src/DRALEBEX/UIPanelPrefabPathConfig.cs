namespace DRALEBEX
{
    // Token: 0x02000090 RID: 144
    public static class UIPanelPrefabPathConfig
    {
        // Token: 0x17000010 RID: 16
        // (get) Token: 0x0600071E RID: 1822 RVA: 0x00080DDB File Offset: 0x0007EFDB
        public static string UI_NUM_RES
        {
            get
            {
                // Every property in this class is a getter that calls ReplaceToSteamStr on each
                // read, not a cached field. A caller therefore gets the path for the interface
                // mode active at that moment. A value stored earlier keeps the folder of the mode
                // it was read in.
                return ReplaceToSteamStr("UI/Common/Prefab/NumberText");
            }
        }

        // Token: 0x17000012 RID: 18
        // (get) Token: 0x06000720 RID: 1824 RVA: 0x00080DE7 File Offset: 0x0007EFE7
        public static string UI_LIFEBAR_RES
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/LifeBar");
            }
        }

        // Token: 0x17000014 RID: 20
        // (get) Token: 0x06000724 RID: 1828 RVA: 0x00080DF3 File Offset: 0x0007EFF3
        public static string SHIELD_SKILL_LIFEBAR
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/SkillLifeBar");
            }
        }

        // Token: 0x17000016 RID: 22
        // (get) Token: 0x06000726 RID: 1830 RVA: 0x00080DFF File Offset: 0x0007EFFF
        public static string UI_SKILL_ICON_RES
        {
            get
            {
                // The "{0}" placeholder is kept through the redirect, because only the leading
                // "UI/" is cut. Callers apply string.Format to the returned value, not to the
                // literal. Example in storefront mode: "SteamUI/SkillIcon/{0}", formatted with
                // "Fire", gives "SteamUI/SkillIcon/Fire".
                return ReplaceToSteamStr("UI/SkillIcon/{0}");
            }
        }

        // Token: 0x06000728 RID: 1832 RVA: 0x00080E0B File Offset: 0x0007F00B
        public static string UI_CARD_WORTH_ITEM_FRAM
        {
            get
            {
                // The placeholder sits inside the file name, so the formatted argument becomes
                // part of the asset name. The storefront folder needs a "card_frame_" asset for
                // every value callers pass in.
                return ReplaceToSteamStr("UI/CardWorthIcon/CardWorthUI/card_frame_{0}");
            }
        }

        // Token: 0x06000729 RID: 1833 RVA: 0x00080E17 File Offset: 0x0007F017
        public static string UI_CARD_WORTH_ITEM_SPRITS
        {
            get
            {
                // No placeholder here; this names one fixed asset under the same folder as
                // UI_CARD_WORTH_ITEM_FRAM.
                return ReplaceToSteamStr("UI/CardWorthIcon/CardWorthUI/CardItem");
            }
        }

        // Token: 0x0600072A RID: 1834 RVA: 0x00080E23 File Offset: 0x0007F023
        public static string UI_ITEM_ICON
        {
            get
            {
                // The trailing slash makes this a folder prefix. Callers append an asset name, and
                // the redirect has already been applied to the prefix. Appending to a name that
                // starts with "UI/" never adds the folder twice.
                return ReplaceToSteamStr("UI/Item/");
            }
        }

        // Token: 0x17000018 RID: 24
        // (get) Token: 0x0600072C RID: 1836 RVA: 0x00080E2F File Offset: 0x0007F02F
        public static string UI_RUNE_ICON
        {
            get
            {
                // A folder prefix nested under the one UI_ITEM_ICON returns. Both are redirected
                // the same way, so they stay in the same tree whichever mode is active.
                return ReplaceToSteamStr("UI/Item/Rune/");
            }
        }

        /// <summary>
        /// This getter behaves the same as the other redirected properties. It points at
        /// "UI/Rune/", the same folder UI_NEW_RUNE formats into.
        /// </summary>
        public static string UI_RUNE_REFRESH_BIG_ICON
        {
            get
            {
                // Folder prefix with a trailing slash. In storefront mode the result is
                // "SteamUI/Rune/".
                return ReplaceToSteamStr("UI/Rune/");
            }
        }

        // Token: 0x1700001A RID: 26
        // (get) Token: 0x0600072E RID: 1838 RVA: 0x00080E3B File Offset: 0x0007F03B
        public static string UI_ITEM_FRAME
        {
            get
            {
                // The folder and the asset share the name "ItemFrame". Only the first "UI/"
                // segment is affected by the redirect.
                return ReplaceToSteamStr("UI/ItemFrame/ItemFrame");
            }
        }

        // Token: 0x1700001C RID: 28
        // (get) Token: 0x06000730 RID: 1840 RVA: 0x00080E47 File Offset: 0x0007F047
        public static string UI_CAREER_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/CareerIcon/CareerIcons");
            }
        }

        // Token: 0x1700001E RID: 30
        // (get) Token: 0x06000732 RID: 1842 RVA: 0x00080E53 File Offset: 0x0007F053
        public static string UI_MULTI_KILL_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/Battle/MultiKillIcon");
            }
        }

        // Token: 0x17000020 RID: 32
        // (get) Token: 0x06000734 RID: 1844 RVA: 0x00080E5F File Offset: 0x0007F05F
        public static string UI_GAMEON_ICON
        {
            get
            {
                // Deep nested path. The redirect changes only the top folder, so every nested
                // folder must also exist in the storefront tree.
                return ReplaceToSteamStr("UI/Third_Edition/competitive3/Amazon/gameon");
            }
        }

        // Token: 0x17000022 RID: 34
        // (get) Token: 0x06000736 RID: 1846 RVA: 0x00080E6B File Offset: 0x0007F06B
        public static string UI_TALENT_LEVEL_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/TalentIcons/TalentLevelIcons");
            }
        }

        // Token: 0x17000024 RID: 36
        // (get) Token: 0x06000738 RID: 1848 RVA: 0x00080E77 File Offset: 0x0007F077
        public static string UI_PLAYERHEAD_ICON
        {
            get
            {
                // Folder prefix; callers append the head asset name.
                return ReplaceToSteamStr("UI/PlayerHead/");
            }
        }

        // Token: 0x17000026 RID: 38
        // (get) Token: 0x0600073A RID: 1850 RVA: 0x00080E83 File Offset: 0x0007F083
        public static string UI_TALENT_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/TalentIcons/TalentIcon");
            }
        }

        // Token: 0x17000028 RID: 40
        // (get) Token: 0x0600073C RID: 1852 RVA: 0x00080E8F File Offset: 0x0007F08F
        public static string UI_TALENT_NEWICON
        {
            get
            {
                // The "{0}" follows "Color_Fill" with no separator. The formatted value is glued
                // directly onto the name, so "Color_Fill{0}" with 2 gives "Color_Fill2".
                return ReplaceToSteamStr("UI/TalentIcons/Color_Fill{0}");
            }
        }

        // Token: 0x1700002A RID: 42
        // (get) Token: 0x0600073E RID: 1854 RVA: 0x00080E9B File Offset: 0x0007F09B
        public static string UI_BATTLE_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/Battle/ResourceBattle");
            }
        }

        // Token: 0x1700002C RID: 44
        // (get) Token: 0x06000740 RID: 1856 RVA: 0x00080EA7 File Offset: 0x0007F0A7
        public static string UI_DIVITION_ICON
        {
            get
            {
                // Format placeholder; formatting happens after the redirect, so the folder is
                // already settled.
                return ReplaceToSteamStr("UI/DivisionIcon/{0}");
            }
        }

        // Token: 0x1700002E RID: 46
        // (get) Token: 0x06000742 RID: 1858 RVA: 0x00080EB3 File Offset: 0x0007F0B3
        public static string UI_PERSON_RESULT_ICON
        {
            get
            {
                // Format placeholder under "ShareIcon". The property name says result icon, but
                // the folder path is what gets loaded.
                return ReplaceToSteamStr("UI/ShareIcon/{0}");
            }
        }

        // Token: 0x17000030 RID: 48
        // (get) Token: 0x06000744 RID: 1860 RVA: 0x00080EBF File Offset: 0x0007F0BF
        public static string UI_CHAT_ITEM_BG
        {
            get
            {
                return ReplaceToSteamStr("UI/ChatItemBg/ChatItemBgIcons");
            }
        }

        // Token: 0x17000032 RID: 50
        // (get) Token: 0x06000747 RID: 1863 RVA: 0x00080ECD File Offset: 0x0007F0CD
        public static string UI_HERO_SPRITE_RES
        {
            get
            {
                // Format placeholder; in storefront mode the result is
                // "SteamUI/HeroIcon/SelectHero/{0}".
                return ReplaceToSteamStr("UI/HeroIcon/SelectHero/{0}");
            }
        }

        // Token: 0x17000034 RID: 52
        // (get) Token: 0x0600074C RID: 1868 RVA: 0x00080F0B File Offset: 0x0007F10B
        public static string UI_CLICK_SCREEN_EFFECT
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/Tx_prefab/ui_dianjitx");
            }
        }

        // Token: 0x17000036 RID: 54
        // (get) Token: 0x0600074E RID: 1870 RVA: 0x00080F17 File Offset: 0x0007F117
        public static string UI_CARD_ICON_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/CardIcon/{0}");
            }
        }

        // Token: 0x17000038 RID: 56
        // (get) Token: 0x06000750 RID: 1872 RVA: 0x00080F23 File Offset: 0x0007F123
        public static string UI_SKIN_ICON_PATH
        {
            get
            {
                // Two placeholders, so string.Format needs two arguments. With only one,
                // formatting throws a FormatException for index 1. Example: ("Ash", "Skin01")
                // gives "UI/HeroIcon/Ash/HeroSkin/Skin01" in standard mode.
                return ReplaceToSteamStr("UI/HeroIcon/{0}/HeroSkin/{1}");
            }
        }

        // Token: 0x1700003A RID: 58
        // (get) Token: 0x06000752 RID: 1874 RVA: 0x00080F2F File Offset: 0x0007F12F
        public static string UI_HERO_WEAPON_SKIN_PATH
        {
            get
            {
                // Same two-argument shape as UI_SKIN_ICON_PATH, with "WeaponSkin" as the middle
                // folder. Argument order is folder first, asset second.
                return ReplaceToSteamStr("UI/HeroIcon/{0}/WeaponSkin/{1}");
            }
        }

        // Token: 0x1700003C RID: 60
        // (get) Token: 0x06000754 RID: 1876 RVA: 0x00080F3B File Offset: 0x0007F13B
        public static string UI_NUMBER_1_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Number/number");
            }
        }

        // Token: 0x1700003E RID: 62
        // (get) Token: 0x06000756 RID: 1878 RVA: 0x00080F47 File Offset: 0x0007F147
        public static string UI_NUMBER_2_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Number/battle_critical_strike_num");
            }
        }

        // Token: 0x17000040 RID: 64
        // (get) Token: 0x06000758 RID: 1880 RVA: 0x00080F53 File Offset: 0x0007F153
        public static string UI_NUMBER_3_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Number/battle_injury_num");
            }
        }

        // Token: 0x17000042 RID: 66
        // (get) Token: 0x0600075A RID: 1882 RVA: 0x00080F5F File Offset: 0x0007F15F
        public static string UI_NUMBER_4_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Number/battle_Restore_health_num");
            }
        }

        // Token: 0x17000044 RID: 68
        // (get) Token: 0x0600075C RID: 1884 RVA: 0x00080F6B File Offset: 0x0007F16B
        public static string UI_HERO_ICON_RES
        {
            get
            {
                // Folder prefix; callers append the role icon name.
                return ReplaceToSteamStr("UI/RoleIcon/");
            }
        }

        // Token: 0x17000046 RID: 70
        // (get) Token: 0x0600075E RID: 1886 RVA: 0x00080F77 File Offset: 0x0007F177
        public static string UI_SKILL_BTN_ICON_RES
        {
            get
            {
                // Format placeholder inside the same folder that UI_PERSONAL_ICON returns as a
                // bare prefix. The two must stay consistent if the folder moves.
                return ReplaceToSteamStr("UI/UIpanel/Battle/Icon/{0}");
            }
        }

        // Token: 0x17000048 RID: 72
        // (get) Token: 0x06000760 RID: 1888 RVA: 0x00080F83 File Offset: 0x0007F183
        public static string UI_PERSONAL_ICON
        {
            get
            {
                // Prefix form of the folder used by UI_SKILL_BTN_ICON_RES.
                return ReplaceToSteamStr("UI/UIpanel/Battle/Icon/");
            }
        }

        // Token: 0x1700004A RID: 74
        // (get) Token: 0x06000762 RID: 1890 RVA: 0x00080F8F File Offset: 0x0007F18F
        public static string UI_DAILY_EVENT_ICON
        {
            get
            {
                // Folder prefix; callers append the icon name.
                return ReplaceToSteamStr("UI/EventIcon/");
            }
        }

        // Token: 0x1700004C RID: 76
        // (get) Token: 0x06000764 RID: 1892 RVA: 0x00080F9B File Offset: 0x0007F19B
        public static string UI_ACHIEVEMENT_EVENT_ICON
        {
            get
            {
                // Same value as UI_ACHIEVEMENT_CLASS_ICON. Changing one leaves the other pointing
                // at the old folder.
                return ReplaceToSteamStr("UI/AchievementIcon/");
            }
        }

        // Token: 0x1700004E RID: 78
        // (get) Token: 0x06000766 RID: 1894 RVA: 0x00080FA7 File Offset: 0x0007F1A7
        public static string UI_DAILY_EXP_AWARD_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/ChestIcon/ChestIcon");
            }
        }

        // Token: 0x17000050 RID: 80
        // (get) Token: 0x06000768 RID: 1896 RVA: 0x00080FB3 File Offset: 0x0007F1B3
        public static string UI_ACHIEVEMENT_CLASS_ICON
        {
            get
            {
                // Same folder as UI_ACHIEVEMENT_EVENT_ICON, kept as a separate property.
                return ReplaceToSteamStr("UI/AchievementIcon/");
            }
        }

        // Token: 0x17000054 RID: 84
        // (get) Token: 0x0600076E RID: 1902 RVA: 0x00080FCB File Offset: 0x0007F1CB
        public static string UI_BATTLE_OVER_ANIMATION_PATH
        {
            get
            {
                // Folder prefix, not a single prefab. Callers append the animation prefab name
                // under Common/Prefab.
                return ReplaceToSteamStr("UI/Common/Prefab/");
            }
        }

        // Token: 0x17000056 RID: 86
        // (get) Token: 0x06000770 RID: 1904 RVA: 0x00080FD7 File Offset: 0x0007F1D7
        public static string UI_PERSONALRESULT_ICON
        {
            get
            {
                // The folder and the asset share one name; the string is used exactly as written.
                return ReplaceToSteamStr("UI/Selttlement/Selttlement");
            }
        }

        // Token: 0x17000058 RID: 88
        // (get) Token: 0x06000772 RID: 1906 RVA: 0x00080FE3 File Offset: 0x0007F1E3
        public static string UI_BATTLE_TALENT_LEVEL_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/TalentIcons/TalentIconBattle");
            }
        }

        // Token: 0x1700005A RID: 90
        // (get) Token: 0x06000774 RID: 1908 RVA: 0x00080FEF File Offset: 0x0007F1EF
        public static string UI_LIFEBAR_TALENT_LEVEL_ICON
        {
            get
            {
                return ReplaceToSteamStr("UI/TalentIcons/TalentIconLifebar");
            }
        }

        // Token: 0x1700005E RID: 94
        // (get) Token: 0x06000778 RID: 1912 RVA: 0x00080FFB File Offset: 0x0007F1FB
        public static string UI_NEW_RUNE
        {
            get
            {
                // Format placeholder under the folder UI_RUNE_REFRESH_BIG_ICON exposes as a
                // prefix.
                return ReplaceToSteamStr("UI/Rune/{0}");
            }
        }

        // Token: 0x17000060 RID: 96
        // (get) Token: 0x0600077B RID: 1915 RVA: 0x00081016 File Offset: 0x0007F216
        public static string UI_PLATFORM_ICON
        {
            get
            {
                // Folder prefix; callers append the platform icon name.
                return ReplaceToSteamStr("UI/PlatformIcons/");
            }
        }

        // Token: 0x17000064 RID: 100
        // (get) Token: 0x0600078F RID: 1935 RVA: 0x000814E6 File Offset: 0x0007F6E6
        public static string UI_PANEL_ACOUNT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelAcount");
            }
        }

        // Token: 0x17000066 RID: 102
        // (get) Token: 0x06000791 RID: 1937 RVA: 0x000814F2 File Offset: 0x0007F6F2
        public static string UI_PANEL_MODESELECT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelModeSelect");
            }
        }

        // Token: 0x17000068 RID: 104
        // (get) Token: 0x06000793 RID: 1939 RVA: 0x000814FE File Offset: 0x0007F6FE
        public static string UI_PANEL_MODESELECT_PVE
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelModeSelectPVE");
            }
        }

        // Token: 0x1700006A RID: 106
        // (get) Token: 0x06000795 RID: 1941 RVA: 0x0008150A File Offset: 0x0007F70A
        public static string UI_PANEL_START
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelSureToStart");
            }
        }

        // Token: 0x1700006C RID: 108
        // (get) Token: 0x06000797 RID: 1943 RVA: 0x00081516 File Offset: 0x0007F716
        public static string UI_PANEL_SELECT_HERO
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelSelectHeros");
            }
        }

        // Token: 0x1700006E RID: 110
        // (get) Token: 0x06000799 RID: 1945 RVA: 0x00081522 File Offset: 0x0007F722
        public static string UI_PANEL_SKILL_BTNS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelSkillBtns");
            }
        }

        // Token: 0x17000070 RID: 112
        // (get) Token: 0x0600079B RID: 1947 RVA: 0x0008152E File Offset: 0x0007F72E
        public static string UI_PANEL_BATTLE_MAINMENU
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelMainMenu");
            }
        }

        // Token: 0x17000072 RID: 114
        // (get) Token: 0x0600079D RID: 1949 RVA: 0x0008153A File Offset: 0x0007F73A
        public static string UI_PANEL_BATTLE_SCENE_TOP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelSceneTop");
            }
        }

        // Token: 0x17000074 RID: 116
        // (get) Token: 0x0600079F RID: 1951 RVA: 0x00081546 File Offset: 0x0007F746
        public static string UI_PANEL_BATTLE_OVER
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelBattleOver");
            }
        }

        // Token: 0x17000076 RID: 118
        // (get) Token: 0x060007A1 RID: 1953 RVA: 0x00081552 File Offset: 0x0007F752
        public static string UI_PANEL_MOVE_BTNS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelMoveJoyStick");
            }
        }

        // Token: 0x17000080 RID: 128
        // (get) Token: 0x060007AB RID: 1963 RVA: 0x000815A6 File Offset: 0x0007F7A6
        public static string BUFF_ICON_PATH
        {
            get
            {
                // The folder and the asset share one name; the result is one atlas path.
                return ReplaceToSteamStr("UI/BuffIcons/BuffIcons");
            }
        }

        // Token: 0x17000092 RID: 146
        // (get) Token: 0x060007BD RID: 1981 RVA: 0x000815F2 File Offset: 0x0007F7F2
        public static string FIGHT_MODE_VIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/SceneMode/FightMode");
            }
        }

        // Token: 0x17000094 RID: 148
        // (get) Token: 0x060007BF RID: 1983 RVA: 0x000815FE File Offset: 0x0007F7FE
        public static string CAR_MODE_VIEW
        {
            get
            {
                // Scene mode views share the "SceneMode" folder; each one needs a twin in the
                // storefront tree.
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/SceneMode/CarMode");
            }
        }

        // Token: 0x17000096 RID: 150
        // (get) Token: 0x060007C1 RID: 1985 RVA: 0x0008160A File Offset: 0x0007F80A
        public static string OCCUPY_MODE_VIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/SceneMode/OccupyMode");
            }
        }

        // Token: 0x17000098 RID: 152
        // (get) Token: 0x060007C3 RID: 1987 RVA: 0x00081616 File Offset: 0x0007F816
        public static string THREE_TOWER_MODE_VIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/SceneMode/ThreeTower");
            }
        }

        // Token: 0x1700009A RID: 154
        // (get) Token: 0x060007C5 RID: 1989 RVA: 0x00081622 File Offset: 0x0007F822
        public static string GEM_STONE_MODE_VIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/SceneMode/GemStoneMode");
            }
        }

        // Token: 0x1700009C RID: 156
        // (get) Token: 0x060007C7 RID: 1991 RVA: 0x0008162E File Offset: 0x0007F82E
        public static string KING_MODE_VIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/SceneMode/KingMode");
            }
        }

        // Token: 0x1700009E RID: 158
        // (get) Token: 0x060007C9 RID: 1993 RVA: 0x0008163A File Offset: 0x0007F83A
        public static string DESTROY_TOWER_MODE_VIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/SceneMode/DestroyTowerMode");
            }
        }

        // Token: 0x170000A4 RID: 164
        // (get) Token: 0x060007CF RID: 1999 RVA: 0x0008167E File Offset: 0x0007F87E
        public static string PANEL_WAITING
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/PanelWaiting");
            }
        }

        // Token: 0x170000A6 RID: 166
        // (get) Token: 0x060007D1 RID: 2001 RVA: 0x0008168A File Offset: 0x0007F88A
        public static string UI_PANEL_PROGRESS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelProgress");
            }
        }

        // Token: 0x170000A8 RID: 168
        // (get) Token: 0x060007D3 RID: 2003 RVA: 0x00081696 File Offset: 0x0007F896
        public static string UI_PANEL_MAIN_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelMainView");
            }
        }

        // Token: 0x170000AA RID: 170
        // (get) Token: 0x060007D5 RID: 2005 RVA: 0x000816A2 File Offset: 0x0007F8A2
        public static string UI_NEW_MODE_OPEN_NOTIFIER_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelNewModeOpenNotifier");
            }
        }

        // Token: 0x170000AC RID: 172
        // (get) Token: 0x060007D7 RID: 2007 RVA: 0x000816AE File Offset: 0x0007F8AE
        public static string UI_PANEL_DAILY_ATTENDANCE_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelDailyAttendance");
            }
        }

        // Token: 0x170000AE RID: 174
        // (get) Token: 0x060007D9 RID: 2009 RVA: 0x000816BA File Offset: 0x0007F8BA
        public static string UI_PANEL_RECHARGE_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/ReCharge/PanelRecharge");
            }
        }

        // Token: 0x170000B0 RID: 176
        // (get) Token: 0x060007DB RID: 2011 RVA: 0x000816C6 File Offset: 0x0007F8C6
        public static string UI_PANEL_FIRST_RECHARGE
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/ReCharge/PanelFirstRecharge");
            }
        }

        // Token: 0x170000B2 RID: 178
        // (get) Token: 0x060007DD RID: 2013 RVA: 0x000816D2 File Offset: 0x0007F8D2
        public static string UI_PANEL_TREASURE_BOX
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/TreasureBox/PanelTreasureBox");
            }
        }

        // Token: 0x170000B4 RID: 180
        // (get) Token: 0x060007DF RID: 2015 RVA: 0x000816DE File Offset: 0x0007F8DE
        public static string UI_PANEL_BUFF_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelBuff");
            }
        }

        // Token: 0x170000B6 RID: 182
        // (get) Token: 0x060007E1 RID: 2017 RVA: 0x000816EA File Offset: 0x0007F8EA
        public static string UI_PANEL_STORE_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelStore");
            }
        }

        // Token: 0x170000B8 RID: 184
        // (get) Token: 0x060007E3 RID: 2019 RVA: 0x000816F6 File Offset: 0x0007F8F6
        public static string UI_PANEL_REFRESHCHEST_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelChestRefresh");
            }
        }

        // Token: 0x170000BA RID: 186
        // (get) Token: 0x060007E5 RID: 2021 RVA: 0x00081702 File Offset: 0x0007F902
        public static string UI_PANEL_RUNE_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelRuneMainView");
            }
        }

        // Token: 0x170000BC RID: 188
        // (get) Token: 0x060007E7 RID: 2023 RVA: 0x0008170E File Offset: 0x0007F90E
        public static string UI_PANEL_RUNE_CHEST_TIPS_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelRuneChestTipsView");
            }
        }

        // Token: 0x170000BE RID: 190
        // (get) Token: 0x060007E9 RID: 2025 RVA: 0x0008171A File Offset: 0x0007F91A
        public static string UI_PANEL_LUCKY_BOX
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelLuckyBox");
            }
        }

        // Token: 0x170000C0 RID: 192
        // (get) Token: 0x060007EB RID: 2027 RVA: 0x00081726 File Offset: 0x0007F926
        public static string UI_PANEL_TREASURE_CHEST
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelTreasureChest");
            }
        }

        // Token: 0x170000C2 RID: 194
        // (get) Token: 0x060007ED RID: 2029 RVA: 0x00081732 File Offset: 0x0007F932
        public static string UI_PANEL_BUYITEM_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelBuyItem");
            }
        }

        // Token: 0x170000C4 RID: 196
        // (get) Token: 0x060007EF RID: 2031 RVA: 0x0008173E File Offset: 0x0007F93E
        public static string UI_PANEL_HEROREWARD_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelHeroReward");
            }
        }

        // Token: 0x170000C6 RID: 198
        // (get) Token: 0x060007F1 RID: 2033 RVA: 0x0008174A File Offset: 0x0007F94A
        public static string UI_PANEL_GETITEM_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelGetItem");
            }
        }

        // Token: 0x170000C8 RID: 200
        // (get) Token: 0x060007F3 RID: 2035 RVA: 0x00081756 File Offset: 0x0007F956
        public static string UI_PANEL_USEITEM_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelUseItem");
            }
        }

        // Token: 0x170000CA RID: 202
        // (get) Token: 0x060007F5 RID: 2037 RVA: 0x00081762 File Offset: 0x0007F962
        public static string UI_PANEL_HERO_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelHeros");
            }
        }

        // Token: 0x170000CC RID: 204
        // (get) Token: 0x060007F7 RID: 2039 RVA: 0x0008176E File Offset: 0x0007F96E
        public static string UI_PANEL_HERO_DETAIL_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelHeroDetailInfo");
            }
        }

        // Token: 0x170000CE RID: 206
        // (get) Token: 0x060007F9 RID: 2041 RVA: 0x0008177A File Offset: 0x0007F97A
        public static string UI_PANEL_HERO_CARDS_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelHeroCards");
            }
        }

        // Token: 0x170000D0 RID: 208
        // (get) Token: 0x060007FB RID: 2043 RVA: 0x00081786 File Offset: 0x0007F986
        public static string UI_PANEL_BUY_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelBuyHero");
            }
        }

        // Token: 0x170000D2 RID: 210
        // (get) Token: 0x060007FD RID: 2045 RVA: 0x00081792 File Offset: 0x0007F992
        public static string PANEL_MATCHING
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelMatching");
            }
        }

        // Token: 0x170000D4 RID: 212
        // (get) Token: 0x060007FF RID: 2047 RVA: 0x0008179E File Offset: 0x0007F99E
        public static string UI_PANEL_GAME_SETTING_PTAH
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/PanelSet");
            }
        }

        // Token: 0x170000D6 RID: 214
        // (get) Token: 0x06000801 RID: 2049 RVA: 0x000817AA File Offset: 0x0007F9AA
        public static string CANVAS_PREFAB_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/Canvas");
            }
        }

        // Token: 0x170000D8 RID: 216
        // (get) Token: 0x06000803 RID: 2051 RVA: 0x000817B6 File Offset: 0x0007F9B6
        public static string EVENTSTSTEM_PREFAB_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/EventSystem");
            }
        }

        // Token: 0x170000DA RID: 218
        // (get) Token: 0x06000805 RID: 2053 RVA: 0x000817C2 File Offset: 0x0007F9C2
        public static string TOPCANVAS_PREFAB_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/TopCanvas");
            }
        }

        // Token: 0x170000DC RID: 220
        // (get) Token: 0x06000807 RID: 2055 RVA: 0x000817CE File Offset: 0x0007F9CE
        public static string GM_PANEL_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/GM/GMPanel");
            }
        }

        // Token: 0x170000DE RID: 222
        // (get) Token: 0x06000809 RID: 2057 RVA: 0x000817DA File Offset: 0x0007F9DA
        public static string HERO_STATE_PANEL_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/GM/HeroStatePanel");
            }
        }

        // Token: 0x170000E0 RID: 224
        // (get) Token: 0x0600080B RID: 2059 RVA: 0x000817E6 File Offset: 0x0007F9E6
        public static string BATTLE_REPORT_PANEL_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/GM/BattleReportPanel");
            }
        }

        // Token: 0x170000E2 RID: 226
        // (get) Token: 0x0600080D RID: 2061 RVA: 0x000817F2 File Offset: 0x0007F9F2
        public static string BATTLE_ENTRY_PANEL_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/GM/SkillEntryActionPanel");
            }
        }

        // Token: 0x170000E4 RID: 228
        // (get) Token: 0x0600080F RID: 2063 RVA: 0x000817FE File Offset: 0x0007F9FE
        public static string MINI_MAP_PANEl_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelMiniMap");
            }
        }

        // Token: 0x170000E6 RID: 230
        // (get) Token: 0x06000811 RID: 2065 RVA: 0x0008180A File Offset: 0x0007FA0A
        public static string MINI_BIG_MAP_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelBigMap");
            }
        }

        // Token: 0x170000E8 RID: 232
        // (get) Token: 0x06000813 RID: 2067 RVA: 0x00081816 File Offset: 0x0007FA16
        public static string GRAY_MATERIAL_PATH
        {
            get
            {
                // Material assets are redirected like prefabs, so the storefront tree must also
                // hold these materials.
                return ReplaceToSteamStr("UI/UIpanel/Login/Material/Gray");
            }
        }

        // Token: 0x170000EA RID: 234
        // (get) Token: 0x06000815 RID: 2069 RVA: 0x00081822 File Offset: 0x0007FA22
        public static string GRAY_MATERIAL_FORMASK_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Material/Gray3");
            }
        }

        // Token: 0x170000EC RID: 236
        // (get) Token: 0x06000817 RID: 2071 RVA: 0x0008182E File Offset: 0x0007FA2E
        public static string GRAY_COLOR_MATERIAL_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Material/Gray2");
            }
        }

        // Token: 0x170000EE RID: 238
        // (get) Token: 0x06000819 RID: 2073 RVA: 0x0008183A File Offset: 0x0007FA3A
        public static string RELOAD_BULLTE_UI_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/ReLoadBullet");
            }
        }

        // Token: 0x170000F0 RID: 240
        // (get) Token: 0x0600081B RID: 2075 RVA: 0x00081846 File Offset: 0x0007FA46
        public static string PREFAB_WORLD_MESSAGE
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/WorldMessage");
            }
        }

        // Token: 0x170000F2 RID: 242
        // (get) Token: 0x0600081D RID: 2077 RVA: 0x00081852 File Offset: 0x0007FA52
        public static string ICON_SEX
        {
            get
            {
                // Folder prefix into Common/Images. Other properties load named assets from the
                // same folder.
                return ReplaceToSteamStr("UI/Common/Images/");
            }
        }

        // Token: 0x170000F4 RID: 244
        // (get) Token: 0x0600081F RID: 2079 RVA: 0x0008185E File Offset: 0x0007FA5E
        public static string RESOURCE_COMMON_SPRITE
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Images/ResourceCommonIcon");
            }
        }

        // Token: 0x170000F6 RID: 246
        // (get) Token: 0x06000821 RID: 2081 RVA: 0x0008186A File Offset: 0x0007FA6A
        public static string BATTERY_NET_ICONS_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Images/BatteryAndNetIcons");
            }
        }

        // Token: 0x170000F8 RID: 248
        // (get) Token: 0x06000823 RID: 2083 RVA: 0x00081876 File Offset: 0x0007FA76
        public static string UI_PANEL_TIPS_WITH_TEXT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelTipsText");
            }
        }

        // Token: 0x170000FA RID: 250
        // (get) Token: 0x06000825 RID: 2085 RVA: 0x00081882 File Offset: 0x0007FA82
        public static string UI_PANEL_TIPS_WITH_SCROLL_TEXT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelTipsWithScrollText");
            }
        }

        // Token: 0x170000FC RID: 252
        // (get) Token: 0x06000827 RID: 2087 RVA: 0x0008188E File Offset: 0x0007FA8E
        public static string UI_PANEL_MYSTERITEM_TIPS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelMysterItemTipsView");
            }
        }

        // Token: 0x170000FE RID: 254
        // (get) Token: 0x06000829 RID: 2089 RVA: 0x0008189A File Offset: 0x0007FA9A
        public static string UI_PANEL_MYSTER_SHOW_ITEM_VIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelMysterShowItem");
            }
        }

        // Token: 0x17000100 RID: 256
        // (get) Token: 0x0600082B RID: 2091 RVA: 0x000818A6 File Offset: 0x0007FAA6
        public static string UI_PANEL_NOTICE
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelNoticeView");
            }
        }

        // Token: 0x17000102 RID: 258
        // (get) Token: 0x0600082D RID: 2093 RVA: 0x000818B2 File Offset: 0x0007FAB2
        public static string UI_PANEL_TIPS_WITHOUT_BTN
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelTipsWithoutBtn");
            }
        }

        // Token: 0x17000104 RID: 260
        // (get) Token: 0x0600082F RID: 2095 RVA: 0x000818BE File Offset: 0x0007FABE
        public static string UI_PANEL_TIPS_WITH_BTN
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelTipsWithBtn");
            }
        }

        // Token: 0x17000106 RID: 262
        // (get) Token: 0x06000831 RID: 2097 RVA: 0x000818CA File Offset: 0x0007FACA
        public static string UI_PANEL_SHOW_RUNE_LIST
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelGetRunes");
            }
        }

        // Token: 0x17000108 RID: 264
        // (get) Token: 0x06000833 RID: 2099 RVA: 0x000818D6 File Offset: 0x0007FAD6
        public static string UI_PANEL_SELECT_HERO_RUNE_DESCRIPTION
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelRunesDesc");
            }
        }

        // Token: 0x1700010A RID: 266
        // (get) Token: 0x06000835 RID: 2101 RVA: 0x000818E2 File Offset: 0x0007FAE2
        public static string UI_PANEL_TIPS_WITH_BOX_REWARDS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelReceivedBoxRewards");
            }
        }

        // Token: 0x1700010C RID: 268
        // (get) Token: 0x06000837 RID: 2103 RVA: 0x000818EE File Offset: 0x0007FAEE
        public static string SYSTEM_SETTING
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/systemSetting/PanelSystemSetting");
            }
        }

        // Token: 0x1700010E RID: 270
        // (get) Token: 0x06000839 RID: 2105 RVA: 0x000818FA File Offset: 0x0007FAFA
        public static string SKILL_LEFT_ACCOUNT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/SKillLeftActiveCount");
            }
        }

        // Token: 0x17000110 RID: 272
        // (get) Token: 0x0600083B RID: 2107 RVA: 0x00081906 File Offset: 0x0007FB06
        public static string SKILL_STOP_EFFECT_UI
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/StopIcon");
            }
        }

        // Token: 0x17000112 RID: 274
        // (get) Token: 0x0600083D RID: 2109 RVA: 0x00081912 File Offset: 0x0007FB12
        public static string MENU_CHAT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/MenuChat");
            }
        }

        // Token: 0x17000114 RID: 276
        // (get) Token: 0x0600083F RID: 2111 RVA: 0x0008191E File Offset: 0x0007FB1E
        public static string MAIN_CHAT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/PanelMainChat");
            }
        }

        // Token: 0x17000116 RID: 278
        // (get) Token: 0x06000841 RID: 2113 RVA: 0x0008192A File Offset: 0x0007FB2A
        public static string CHAT_IN_FIGHT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/PanelInFightChat");
            }
        }

        // Token: 0x17000118 RID: 280
        // (get) Token: 0x06000843 RID: 2115 RVA: 0x00081936 File Offset: 0x0007FB36
        public static string CHAT_ITEM
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/ChatItem");
            }
        }

        // Token: 0x1700011A RID: 282
        // (get) Token: 0x06000845 RID: 2117 RVA: 0x00081942 File Offset: 0x0007FB42
        public static string CHAT_FRIEND_TEIM
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/ChatFriendItem");
            }
        }

        // Token: 0x1700011C RID: 284
        // (get) Token: 0x06000847 RID: 2119 RVA: 0x0008194E File Offset: 0x0007FB4E
        public static string CHAT_CHANGE_NEWS_ITEM
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/ChatChangeNewsItem");
            }
        }

        // Token: 0x1700011E RID: 286
        // (get) Token: 0x06000849 RID: 2121 RVA: 0x0008195A File Offset: 0x0007FB5A
        public static string CHAT_IN_FIGHT_QUICK_NEWS_ITEM
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/ChatInFightQuickNewsItem");
            }
        }

        // Token: 0x17000120 RID: 288
        // (get) Token: 0x0600084B RID: 2123 RVA: 0x00081966 File Offset: 0x0007FB66
        public static string CHAT_IN_FIGHT_MSG_ITEM
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/ChatInFightMsgItem");
            }
        }

        // Token: 0x17000122 RID: 290
        // (get) Token: 0x0600084D RID: 2125 RVA: 0x00081972 File Offset: 0x0007FB72
        public static string INPUT_PANEL
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Prefab/PanelInput");
            }
        }

        // Token: 0x17000124 RID: 292
        // (get) Token: 0x0600084F RID: 2127 RVA: 0x0008197E File Offset: 0x0007FB7E
        public static string CHAT_FIGHT_CONVENIEN_NEWS_SET
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/PanelFightConvenienNewsSet");
            }
        }

        // Token: 0x17000126 RID: 294
        // (get) Token: 0x06000851 RID: 2129 RVA: 0x0008198A File Offset: 0x0007FB8A
        public static string PANEL_GAME_BATTLE
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelBattle");
            }
        }

        // Token: 0x17000128 RID: 296
        // (get) Token: 0x06000853 RID: 2131 RVA: 0x00081996 File Offset: 0x0007FB96
        public static string PANEL_REBORN_VIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelReBornView");
            }
        }

        // Token: 0x1700012A RID: 298
        // (get) Token: 0x06000855 RID: 2133 RVA: 0x000819A2 File Offset: 0x0007FBA2
        public static string PANEL_FIGHT_PALYERINFO
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelFightPlayerInfo");
            }
        }

        // Token: 0x1700012C RID: 300
        // (get) Token: 0x06000857 RID: 2135 RVA: 0x000819AE File Offset: 0x0007FBAE
        public static string PANEL_CARD_GROUNP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelCardGrounp");
            }
        }

        // Token: 0x1700012E RID: 302
        // (get) Token: 0x06000859 RID: 2137 RVA: 0x000819BA File Offset: 0x0007FBBA
        public static string PANEL_FRIENDS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelFriends");
            }
        }

        // Token: 0x17000130 RID: 304
        // (get) Token: 0x0600085B RID: 2139 RVA: 0x000819C6 File Offset: 0x0007FBC6
        public static string PANEL_MAIL
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/mail/PanelMail");
            }
        }

        // Token: 0x17000132 RID: 306
        // (get) Token: 0x0600085D RID: 2141 RVA: 0x000819D2 File Offset: 0x0007FBD2
        public static string MAIL_ITEM
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/mail/MailItem");
            }
        }

        // Token: 0x17000134 RID: 308
        // (get) Token: 0x0600085F RID: 2143 RVA: 0x000819DE File Offset: 0x0007FBDE
        public static string PANEL_READ_MAIL
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/mail/PanelReadMail");
            }
        }

        // Token: 0x17000136 RID: 310
        // (get) Token: 0x06000861 RID: 2145 RVA: 0x000819EA File Offset: 0x0007FBEA
        public static string PANEL_MAIL_REWARD
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/mail/PanelMailReward");
            }
        }

        // Token: 0x17000138 RID: 312
        // (get) Token: 0x06000863 RID: 2147 RVA: 0x000819F6 File Offset: 0x0007FBF6
        public static string PANEL_MAIL_TEST
        {
            get
            {
                // Same string as PANEL_MAIL. The two properties always resolve to the same asset
                // in both modes.
                return ReplaceToSteamStr("UI/UIpanel/mail/PanelMail");
            }
        }

        // Token: 0x1700013A RID: 314
        // (get) Token: 0x06000865 RID: 2149 RVA: 0x00081A02 File Offset: 0x0007FC02
        public static string MAIL_ITEM_TEST
        {
            get
            {
                // Same string as MAIL_ITEM.
                return ReplaceToSteamStr("UI/UIpanel/mail/MailItem");
            }
        }

        // Token: 0x1700013C RID: 316
        // (get) Token: 0x06000867 RID: 2151 RVA: 0x00081A0E File Offset: 0x0007FC0E
        public static string PANEL_READ_MAIL_TEST
        {
            get
            {
                // Same string as PANEL_READ_MAIL.
                return ReplaceToSteamStr("UI/UIpanel/mail/PanelReadMail");
            }
        }

        // Token: 0x1700013E RID: 318
        // (get) Token: 0x06000869 RID: 2153 RVA: 0x00081A1A File Offset: 0x0007FC1A
        public static string PANEL_MAIL_REWARD_TEST
        {
            get
            {
                // Same string as PANEL_MAIL_REWARD.
                return ReplaceToSteamStr("UI/UIpanel/mail/PanelMailReward");
            }
        }

        // Token: 0x17000140 RID: 320
        // (get) Token: 0x0600086B RID: 2155 RVA: 0x00081A26 File Offset: 0x0007FC26
        public static string PANEL_CREATE_GROUNP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelCreateMyGrounp");
            }
        }

        // Token: 0x17000142 RID: 322
        // (get) Token: 0x0600086D RID: 2157 RVA: 0x00081A32 File Offset: 0x0007FC32
        public static string PANEL_INVITE_NOTITY
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelInviteNotify");
            }
        }

        // Token: 0x17000144 RID: 324
        // (get) Token: 0x0600086F RID: 2159 RVA: 0x00081A3E File Offset: 0x0007FC3E
        public static string PANEL_BACKPACK
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelBackpack");
            }
        }

        // Token: 0x17000146 RID: 326
        // (get) Token: 0x06000871 RID: 2161 RVA: 0x00081A4A File Offset: 0x0007FC4A
        public static string PANEL_TRIAL_HERO_SHOW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelTrialHeroShow");
            }
        }

        // Token: 0x17000148 RID: 328
        // (get) Token: 0x06000873 RID: 2163 RVA: 0x00081A56 File Offset: 0x0007FC56
        public static string PANEL_CARD_SHOW
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelCardShow");
            }
        }

        // Token: 0x1700014A RID: 330
        // (get) Token: 0x06000875 RID: 2165 RVA: 0x00081A62 File Offset: 0x0007FC62
        public static string PANEL_LOAD_BATTLE_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelLoadBattle");
            }
        }

        // Token: 0x1700014C RID: 332
        // (get) Token: 0x06000877 RID: 2167 RVA: 0x00081A6E File Offset: 0x0007FC6E
        public static string PANEL_SWIT_MASK_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelSwitMask");
            }
        }

        // Token: 0x1700014E RID: 334
        // (get) Token: 0x06000879 RID: 2169 RVA: 0x00081A7A File Offset: 0x0007FC7A
        public static string PANEL_WUYE_EFFECT1_PATH
        {
            get
            {
                // This path starts with "Skill/", not "UI/", so the redirect never changes it. The
                // same prefab loads in every interface mode.
                return ReplaceToSteamStr("Skill/Maeve/skill04_wyjl/Prefab/WuyeTeXiaoJieMian_1");
            }
        }

        // Token: 0x17000150 RID: 336
        // (get) Token: 0x0600087B RID: 2171 RVA: 0x00081A86 File Offset: 0x0007FC86
        public static string PANEL_WUYE_EFFECT2_PATH
        {
            get
            {
                // Like PANEL_WUYE_EFFECT1_PATH, this is outside "UI/" and is returned unchanged in
                // every mode.
                return ReplaceToSteamStr("Skill/Maeve/skill04_wyjl/Prefab/WuyeTeXiaoJieMian_2");
            }
        }

        // Token: 0x17000152 RID: 338
        // (get) Token: 0x0600087D RID: 2173 RVA: 0x00081A92 File Offset: 0x0007FC92
        public static string CHAT_IN_HERO_SELECT_FAST_PANEL_ITEM
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Chat/ChatFastPanelItem");
            }
        }

        // Token: 0x17000154 RID: 340
        // (get) Token: 0x0600087F RID: 2175 RVA: 0x00081A9E File Offset: 0x0007FC9E
        public static string UI_PANEL_PERSONALRESULT_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelPersonalResult");
            }
        }

        // Token: 0x17000156 RID: 342
        // (get) Token: 0x06000881 RID: 2177 RVA: 0x00081AAA File Offset: 0x0007FCAA
        public static string UI_PANEL_TEAMRESULT_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelTeamResult");
            }
        }

        // Token: 0x17000158 RID: 344
        // (get) Token: 0x06000883 RID: 2179 RVA: 0x00081AB6 File Offset: 0x0007FCB6
        public static string UI_PANEL_LOGIN
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelLogin");
            }
        }

        // Token: 0x1700015A RID: 346
        // (get) Token: 0x06000885 RID: 2181 RVA: 0x00081AC2 File Offset: 0x0007FCC2
        public static string UI_PANEL_SERVERS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelServers");
            }
        }

        // Token: 0x1700015C RID: 348
        // (get) Token: 0x06000887 RID: 2183 RVA: 0x00081ACE File Offset: 0x0007FCCE
        public static string UI_PANEL_CREATE_ROLE
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelCreateRole");
            }
        }

        // Token: 0x1700015E RID: 350
        // (get) Token: 0x06000889 RID: 2185 RVA: 0x00081ADA File Offset: 0x0007FCDA
        public static string UI_PANEL_MAINVIEW_BOTTOM_BTNS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelMainSceneBottomBtnsView");
            }
        }

        // Token: 0x17000160 RID: 352
        // (get) Token: 0x0600088B RID: 2187 RVA: 0x00081AE6 File Offset: 0x0007FCE6
        public static string UI_PANEL_SKILL_DESCPANEL_IN_BATTLE
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Battle/Prefab/PanelSkillPanelInBattle");
            }
        }

        // Token: 0x17000162 RID: 354
        // (get) Token: 0x0600088D RID: 2189 RVA: 0x00081AF2 File Offset: 0x0007FCF2
        public static string UI_PANEL_DAILY
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelDailyView");
            }
        }

        // Token: 0x17000164 RID: 356
        // (get) Token: 0x0600088F RID: 2191 RVA: 0x00081AFE File Offset: 0x0007FCFE
        public static string UI_PANEL_ACHIEVEMENT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelAchievement");
            }
        }

        // Token: 0x17000166 RID: 358
        // (get) Token: 0x06000891 RID: 2193 RVA: 0x00081B0A File Offset: 0x0007FD0A
        public static string UI_PANEL_TOP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelTopView");
            }
        }

        // Token: 0x17000168 RID: 360
        // (get) Token: 0x06000893 RID: 2195 RVA: 0x00081B16 File Offset: 0x0007FD16
        public static string UI_PANEL_TOP2
        {
            get
            {
                // A separate asset from PanelTopView; the trailing 2 is part of its name.
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelTopView2");
            }
        }

        // Token: 0x1700016A RID: 362
        // (get) Token: 0x06000895 RID: 2197 RVA: 0x00081B22 File Offset: 0x0007FD22
        public static string UI_PANEL_COMPETITIVE
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelCompetitive");
            }
        }

        // Token: 0x1700016C RID: 364
        // (get) Token: 0x06000897 RID: 2199 RVA: 0x00081B2E File Offset: 0x0007FD2E
        public static string UI_PANEL_COMPETITIVE_RESULT
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelCompetitiveResultView");
            }
        }

        // Token: 0x1700016E RID: 366
        // (get) Token: 0x06000899 RID: 2201 RVA: 0x00081B3A File Offset: 0x0007FD3A
        public static string UI_BATTLE_GUIDE_POP_TIPS
        {
            get
            {
                return ReplaceToSteamStr("UI/Guide/BattleGuidePopTips");
            }
        }

        // Token: 0x17000170 RID: 368
        // (get) Token: 0x0600089B RID: 2203 RVA: 0x00081B46 File Offset: 0x0007FD46
        public static string UI_BASE_CONTROL_POP_TIPS
        {
            get
            {
                return ReplaceToSteamStr("UI/Guide/GuideBaseControlPopTips");
            }
        }

        // Token: 0x17000172 RID: 370
        // (get) Token: 0x0600089D RID: 2205 RVA: 0x00081B52 File Offset: 0x0007FD52
        public static string UI_STEAM_CONTROL_POP_TIPS
        {
            get
            {
                // Already under "SteamUI/", so it fails the "UI/" prefix test and comes back as
                // written in every mode. This asset is loaded from the storefront tree even in the
                // standard mode.
                return ReplaceToSteamStr("SteamUI/Guide/SteamGuideControlPopTips");
            }
        }

        // Token: 0x17000174 RID: 372
        // (get) Token: 0x0600089F RID: 2207 RVA: 0x00081B5E File Offset: 0x0007FD5E
        public static string UI_GUIDE_DIALOG
        {
            get
            {
                return ReplaceToSteamStr("UI/Guide/GuideDialog");
            }
        }

        // Token: 0x17000176 RID: 374
        // (get) Token: 0x060008A1 RID: 2209 RVA: 0x00081B6A File Offset: 0x0007FD6A
        public static string UI_GUIDE_RAW_IMG
        {
            get
            {
                // Folder prefix for guide images; callers append the image name.
                return ReplaceToSteamStr("UI/Guide/");
            }
        }

        // Token: 0x17000178 RID: 376
        // (get) Token: 0x060008A3 RID: 2211 RVA: 0x00081B76 File Offset: 0x0007FD76
        public static string UI_GUIDE_NEWGUIDETOPVIEW
        {
            get
            {
                return ReplaceToSteamStr("UI/Guide/NewGuideTopView");
            }
        }

        // Token: 0x1700017A RID: 378
        // (get) Token: 0x060008A5 RID: 2213 RVA: 0x00081B82 File Offset: 0x0007FD82
        public static string UI_LOAD_RAW_IMG
        {
            get
            {
                // A single fixed asset; redirected like the rest.
                return ReplaceToSteamStr("UI/LoadBg/loding_img_bg");
            }
        }

        // Token: 0x1700017C RID: 380
        // (get) Token: 0x060008A7 RID: 2215 RVA: 0x00081B8E File Offset: 0x0007FD8E
        public static string UI_HEAD_GUIDE_TIPS
        {
            get
            {
                return ReplaceToSteamStr("UI/Guide/NewGuideHeadTips");
            }
        }

        // Token: 0x1700017E RID: 382
        // (get) Token: 0x060008A9 RID: 2217 RVA: 0x00081B9A File Offset: 0x0007FD9A
        public static string UI_WAITE_IMAGE
        {
            get
            {
                return ReplaceToSteamStr("UI/Common/Images/round_loading");
            }
        }

        // Token: 0x17000180 RID: 384
        // (get) Token: 0x060008AB RID: 2219 RVA: 0x00081BA6 File Offset: 0x0007FDA6
        public static string UI_PANEL_PURCHASECARD_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelPurchaseCard");
            }
        }

        // Token: 0x17000182 RID: 386
        // (get) Token: 0x060008AD RID: 2221 RVA: 0x00081BB2 File Offset: 0x0007FDB2
        public static string UI_PANEL_LEVEL_UP_NOTE_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/LevelUpNote/PanelLevelUpNote");
            }
        }

        // Token: 0x17000184 RID: 388
        // (get) Token: 0x060008AF RID: 2223 RVA: 0x00081BBE File Offset: 0x0007FDBE
        public static string UI_PANEL_SMALL_TIPS_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelSmallTip");
            }
        }

        // Token: 0x17000188 RID: 392
        // (get) Token: 0x060008B3 RID: 2227 RVA: 0x00081BD6 File Offset: 0x0007FDD6
        public static string UI_TALENT_DESCINFO_TIP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelTalentDescInfo");
            }
        }

        // Token: 0x1700018A RID: 394
        // (get) Token: 0x060008B5 RID: 2229 RVA: 0x00081BE2 File Offset: 0x0007FDE2
        public static string UI_TIPS_WITH_TWO_BTN
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelTipsWithTwoBtn");
            }
        }

        // Token: 0x1700018C RID: 396
        // (get) Token: 0x060008B7 RID: 2231 RVA: 0x00081BEE File Offset: 0x0007FDEE
        public static string UI_TIPS_WITH_ADD_FRIEND
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelAddFriendTips");
            }
        }

        // Token: 0x1700018E RID: 398
        // (get) Token: 0x060008B9 RID: 2233 RVA: 0x00081BFA File Offset: 0x0007FDFA
        public static string UI_CHEST_DESC_TIP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelChestTip");
            }
        }

        // Token: 0x17000190 RID: 400
        // (get) Token: 0x060008BB RID: 2235 RVA: 0x00081C06 File Offset: 0x0007FE06
        public static string UI_OPERATION_TIP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelOperationTip");
            }
        }

        // Token: 0x17000192 RID: 402
        // (get) Token: 0x060008BD RID: 2237 RVA: 0x00081C12 File Offset: 0x0007FE12
        public static string UI_PLAYERINFO_PANEL
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/PlayerInfo/PanelPlayerInfo");
            }
        }

        // Token: 0x17000194 RID: 404
        // (get) Token: 0x060008BF RID: 2239 RVA: 0x00081C1E File Offset: 0x0007FE1E
        public static string UI_CHANGEHEAD_PANEL
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/PlayerInfo/PanelChangeHead");
            }
        }

        // Token: 0x17000196 RID: 406
        // (get) Token: 0x060008C1 RID: 2241 RVA: 0x00081C2A File Offset: 0x0007FE2A
        public static string UI_PANEL_BUY_TIPS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelBuyTips");
            }
        }

        // Token: 0x17000198 RID: 408
        // (get) Token: 0x060008C3 RID: 2243 RVA: 0x00081C36 File Offset: 0x0007FE36
        public static string UI_PANEL_BUY_RUNEPOP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelBuyRunePop");
            }
        }

        // Token: 0x1700019A RID: 410
        // (get) Token: 0x060008C5 RID: 2245 RVA: 0x00081C42 File Offset: 0x0007FE42
        public static string UI_PANEL_LEVELUP_RUNEPOP
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelRuneLevelUp");
            }
        }

        // Token: 0x1700019C RID: 412
        // (get) Token: 0x060008C7 RID: 2247 RVA: 0x00081C4E File Offset: 0x0007FE4E
        public static string UI_PANEL_SUPERRUNE_TIPS
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelSuperRuneTips");
            }
        }

        // Token: 0x1700019E RID: 414
        // (get) Token: 0x060008C9 RID: 2249 RVA: 0x00081C5A File Offset: 0x0007FE5A
        public static string UI_PANEL_HISTORY_BATTLE
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/PlayerInfo/PanelPlayerHistoryDetail");
            }
        }

        // Token: 0x170001A0 RID: 416
        // (get) Token: 0x060008CB RID: 2251 RVA: 0x00081C66 File Offset: 0x0007FE66
        public static string UI_PANEL_ZENLEFEN_LOGIN
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelZenlefenLogin");
            }
        }

        // Token: 0x170001A2 RID: 418
        // (get) Token: 0x060008CD RID: 2253 RVA: 0x00081C72 File Offset: 0x0007FE72
        public static string UI_PANEL_SPECIALSHOW_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelShowDrawSpecialItem");
            }
        }

        // Token: 0x170001A4 RID: 420
        // (get) Token: 0x060008CF RID: 2255 RVA: 0x00081C7E File Offset: 0x0007FE7E
        public static string UI_PANEL_BATTLE_SHARE_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Share/PanelBattleShare");
            }
        }

        // Token: 0x170001A6 RID: 422
        // (get) Token: 0x060008D1 RID: 2257 RVA: 0x00081C8A File Offset: 0x0007FE8A
        public static string UI_PANEL_SHARE_DISPLAY_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Share/ShareDisplay");
            }
        }

        // Token: 0x170001A8 RID: 424
        // (get) Token: 0x060008D3 RID: 2259 RVA: 0x00081C96 File Offset: 0x0007FE96
        public static string UI_PANEL_SHARE_NEWHERO_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Share/shareNewHero");
            }
        }

        // Token: 0x170001AA RID: 426
        // (get) Token: 0x060008D5 RID: 2261 RVA: 0x00081CA2 File Offset: 0x0007FEA2
        public static string UI_PANEL_SHARE_TEAMRESULT_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Share/PanelTeamResultShare");
            }
        }

        // Token: 0x170001AC RID: 428
        // (get) Token: 0x060008D7 RID: 2263 RVA: 0x00081CAE File Offset: 0x0007FEAE
        public static string UI_PANEL_SHARE_COMPETIVE_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Share/PanelGradingShare");
            }
        }

        // Token: 0x170001AE RID: 430
        // (get) Token: 0x060008D9 RID: 2265 RVA: 0x00081CBA File Offset: 0x0007FEBA
        public static string PANEL_BATTLE_GUIDE
        {
            get
            {
                return ReplaceToSteamStr("UI/Guide/PanelBattleGuide");
            }
        }

        // Token: 0x170001B0 RID: 432
        // (get) Token: 0x060008DB RID: 2267 RVA: 0x00081CC6 File Offset: 0x0007FEC6
        public static string UI_LIFEBAT_ITEM_SELFBAR
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/SelfBarItem");
            }
        }

        // Token: 0x170001B2 RID: 434
        // (get) Token: 0x060008DD RID: 2269 RVA: 0x00081CD2 File Offset: 0x0007FED2
        public static string UI_LIFEBAT_ITEM_TEAMATEBAR
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/TeamateBarItem");
            }
        }

        // Token: 0x170001B4 RID: 436
        // (get) Token: 0x060008DF RID: 2271 RVA: 0x00081CDE File Offset: 0x0007FEDE
        public static string UI_LIFEBAT_ITEM_ENEMYBAR
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/EnemyBarItem");
            }
        }

        // Token: 0x170001B6 RID: 438
        // (get) Token: 0x060008E1 RID: 2273 RVA: 0x00081CEA File Offset: 0x0007FEEA
        public static string UI_LIFEBAT_ITEM_BOMBNOTE
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/BombNoteItem");
            }
        }

        // Token: 0x170001B8 RID: 440
        // (get) Token: 0x060008E3 RID: 2275 RVA: 0x00081CF6 File Offset: 0x0007FEF6
        public static string UI_LIFEBAT_ITEM_CHATNOTE
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/ChatNoteItem");
            }
        }

        // Token: 0x170001BA RID: 442
        // (get) Token: 0x060008E5 RID: 2277 RVA: 0x00081D02 File Offset: 0x0007FF02
        public static string UI_LIFEBAR_ITEM_ENERGYRIGHTSIDE
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/EnergyRightSide");
            }
        }

        // Token: 0x170001BC RID: 444
        // (get) Token: 0x060008E7 RID: 2279 RVA: 0x00081D0E File Offset: 0x0007FF0E
        public static string UI_LIFEBAR_ITEM_ENERGYMODETHREE
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/EnergyRightSide_ThreeMode");
            }
        }

        // Token: 0x170001BE RID: 446
        // (get) Token: 0x060008E9 RID: 2281 RVA: 0x00081D1A File Offset: 0x0007FF1A
        public static string UI_LIFEBAR_ITEM_RIGHTSIDE_DROGOZ
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/EnergyRightSide_Drogoz");
            }
        }

        // Token: 0x170001C0 RID: 448
        // (get) Token: 0x060008EB RID: 2283 RVA: 0x00081D26 File Offset: 0x0007FF26
        public static string UI_PANEL_MYSTERBOX_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelMysterBox");
            }
        }

        // Token: 0x170001C2 RID: 450
        // (get) Token: 0x060008ED RID: 2285 RVA: 0x00081D32 File Offset: 0x0007FF32
        public static string UI_MYSTERBOX_DRAWITEM_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/DrawItem");
            }
        }

        // Token: 0x170001C4 RID: 452
        // (get) Token: 0x060008EF RID: 2287 RVA: 0x00081D3E File Offset: 0x0007FF3E
        public static string UI_LIFEBAT_ITEM_POWERBAR
        {
            get
            {
                return ReplaceToSteamStr("UI/LifeBarEx/PowerBarItem");
            }
        }

        // Token: 0x170001C6 RID: 454
        // (get) Token: 0x060008F1 RID: 2289 RVA: 0x00081D4A File Offset: 0x0007FF4A
        public static string UI_PANEL_ESTIMATE_TIP_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelTipsEstimate");
            }
        }

        // Token: 0x170001C8 RID: 456
        // (get) Token: 0x060008F3 RID: 2291 RVA: 0x00081D56 File Offset: 0x0007FF56
        public static string UI_PANEL_COMBATCARDEXP_TIP_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelCombatCardEXPTip");
            }
        }

        // Token: 0x170001CA RID: 458
        // (get) Token: 0x060008F5 RID: 2293 RVA: 0x00081D62 File Offset: 0x0007FF62
        public static string UI_PANEL_NOTPURCHASED_TIP_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelNotPurchasedTip");
            }
        }

        // Token: 0x170001CC RID: 460
        // (get) Token: 0x060008F7 RID: 2295 RVA: 0x00081D6E File Offset: 0x0007FF6E
        public static string UI_PANEL_COMBATCARD_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/CombatCard/PanelCombatCardChallengesView");
            }
        }

        // Token: 0x170001CE RID: 462
        // (get) Token: 0x060008F9 RID: 2297 RVA: 0x00081D7A File Offset: 0x0007FF7A
        public static string UI_PANEL_BATTLECARD_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/BattleCard/PanelBattleCard");
            }
        }

        // Token: 0x170001D0 RID: 464
        // (get) Token: 0x060008FB RID: 2299 RVA: 0x00081D86 File Offset: 0x0007FF86
        public static string UI_PANEL_BATTLECARD_PATH2
        {
            get
            {
                // The numeric suffix is part of the asset name, not a format argument.
                return ReplaceToSteamStr("UI/UIpanel/BattleCard/PanelBattleCard2");
            }
        }

        // Token: 0x170001D2 RID: 466
        // (get) Token: 0x060008FD RID: 2301 RVA: 0x00081D92 File Offset: 0x0007FF92
        public static string UI_PANEL_BATTLECARD_PATH3
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/BattleCard/PanelBattleCard3");
            }
        }

        // Token: 0x170001D4 RID: 468
        // (get) Token: 0x060008FF RID: 2303 RVA: 0x00081D9E File Offset: 0x0007FF9E
        public static string UI_PANEL_BATTLECARDBUY_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/BattleCard/PanelBattleCardBuy");
            }
        }

        // Token: 0x170001D6 RID: 470
        // (get) Token: 0x06000901 RID: 2305 RVA: 0x00081DAA File Offset: 0x0007FFAA
        public static string UI_PANEL_BATTLECARDUPGRADING_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/BattleCard/PanelBattleCardUpgrading");
            }
        }

        // Token: 0x170001D8 RID: 472
        // (get) Token: 0x06000903 RID: 2307 RVA: 0x00081DB6 File Offset: 0x0007FFB6
        public static string UI_PANEL_BATTLECARDBUYLIST_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/BattleCard/PaneBattleCardBuyList");
            }
        }

        // Token: 0x170001DA RID: 474
        // (get) Token: 0x06000905 RID: 2309 RVA: 0x00081DC2 File Offset: 0x0007FFC2
        public static string UI_PANEL_SELECT_MATCH_SERVER
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Login/Prefab/PanelSelectMatchServer");
            }
        }

        // Token: 0x170001DC RID: 476
        // (get) Token: 0x06000907 RID: 2311 RVA: 0x00081DCE File Offset: 0x0007FFCE
        public static string UI_PANEL_BUYABATTLECARD_TIP_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelBuyABattleCardTip");
            }
        }

        // Token: 0x170001DE RID: 478
        // (get) Token: 0x06000909 RID: 2313 RVA: 0x00081DDA File Offset: 0x0007FFDA
        public static string UI_PANEL_BATTLECARDGIFBAG_TIP_PATH
        {
            get
            {
                return ReplaceToSteamStr("UI/UIpanel/Tips/Prefab/PanelBattleCardGiftBagTip");
            }
        }

        // Token: 0x170001E0 RID: 480
        // (get) Token: 0x0600090B RID: 2315 RVA: 0x00081DE6 File Offset: 0x0007FFE6
        public static string UI_BATTLECARD_ICON
        {
            get
            {
                // A single atlas asset rather than a folder prefix.
                return ReplaceToSteamStr("UI/BattleCard/AtlasBattleCard");
            }
        }

        // Token: 0x170001E2 RID: 482
        // (get) Token: 0x0600090D RID: 2317 RVA: 0x00081DF2 File Offset: 0x0007FFF2
        public static string UI_STEAM_IMAGE
        {
            get
            {
                // Starts with "SteamUI/", so the redirect leaves it unchanged and it resolves to
                // the storefront atlas in every mode.
                return ReplaceToSteamStr("SteamUI/UIAtlas/steam");
            }
        }

        // Token: 0x06000912 RID: 2322 RVA: 0x00081E44 File Offset: 0x00080044
        public static string ReplaceToSteamStr(string strPath)
        {
            // The redirect needs both conditions. The current interface mode must be eSteamUI, and
            // the path must start with "UI/" at index 0. A path that only contains "UI/" further
            // in, such as "Skill/.../UI/x", is never rewritten, because IndexOf must return
            // exactly 0. IndexOf(string) with no comparison argument is culture-sensitive, so an
            // ordinal check would be the stricter way to keep this a plain prefix test.
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI && strPath.IndexOf("UI/") == 0)
            {
                // Drops exactly the three characters of "UI/". Example: "UI/Common/Prefab/LifeBar"
                // (24 chars) becomes "Common/Prefab/LifeBar" (21 chars). Substring(3, Length - 3)
                // is the same as Substring(3). It cannot throw here, because the prefix check
                // above guarantees Length >= 3. "UI/" alone gives an empty remainder.
                strPath = strPath.Substring(3, strPath.Length - 3);
                // The folder is prepended after the cut, so only the leading folder changes and
                // the rest of the path stays intact. "UI/Common/Prefab/LifeBar" becomes
                // "SteamUI/Common/Prefab/LifeBar". The storefront asset tree must mirror the
                // standard tree below this folder, or the load fails for that name.
                strPath = "SteamUI/" + strPath;
            }
            // In any other interface mode, or for any path not under "UI/", the input comes back
            // unchanged. Already-redirected paths such as "SteamUI/..." start with "S", so a
            // second pass leaves them alone and the call is idempotent. The method has no null
            // guard: a null strPath throws on IndexOf when the storefront mode is active.
            return strPath;
        }

        #region 基础UI
        // Token: 0x04000346 RID: 838
        public static string Effect_SHOW = "Effect_show";

        // Token: 0x04000347 RID: 839
        public const string UI_HERO_PANEL_SHOW_ICON_RES = "UI/HeroIcon/{0}";

        // Token: 0x04000349 RID: 841
        public const string UI_JOYSTICK_TOUCH_BTN_NORMAL = "movebutton_over";

        // Token: 0x0400034A RID: 842
        public const string UI_JOYSTICK_TOUCH_BTN_CLICK = "movebutton_down";

        // Token: 0x0400034B RID: 843
        public const string UI_JOYSTICK_TOUCH_BACKGROUND_CLICK = "movebutton_pad_down";

        // Token: 0x0400034C RID: 844
        public const string UI_JOYSTICK_TOUCH_BACKGROUND_NORMAL = "movebutton_pad_out";
        #endregion

        // Token: 0x04000390 RID: 912
        public const string UI_TIPS_WITH_GAMEON_CODE = "UI/UIpanel/Tips/Prefab/PanelGameOnCode";

        // Token: 0x04000391 RID: 913
        public const string UI_TIPS_WITH_GAMEON_LIST = "UI/UIpanel/Tips/Prefab/PanelGameOnList";
    }
}
