/*
 * Builds in code the object tree that the game's controllers expect, and fills their serialized
 * fields by reflection the way a loaded scene would. The root stays inactive while everything is
 * added, so no Awake runs until the final SetActive(true). By then every field a controller reads
 * in Awake is set. Small helpers make each kind of part: plain UI objects, scroll lists with their
 * content, rank cells and icons, hidden dialogs, buttons with an action component, and child
 * components. The object names chosen here are the paths and button names that Host finds and
 * taps.
 */
using System;
using System.Collections.Generic;
using Core.Import.BubbleShooterBattle;
using System.Reflection;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.Controller.Dialog;
using Renrebex.BubbleShooterBattle.Controller.Logic;
using Renrebex.BubbleShooterBattle.Controller.Ui;
using Renrebex.BubbleShooterBattle.Controller.UI.Cell;
using Renrebex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
    /// <summary>
    /// The scene that the engine would load, built in code: Main with its canvas, and each screen
    /// and dialog with the children that its serialized fields name. Built inactive, then
    /// activated, so every Awake sees its fields set, as when the engine loads a scene.
    /// </summary>
    public static class Scene {
        public static GameObject Build() {
            GameObject root = new GameObject("Scene");
            // Components added under an inactive root get no Awake yet; they wake together when
            // the root is activated at the end of Build.
            root.SetActive(false);

            // Main's Awake sets Main.Instance, which the screens' Awake read to register
            // themselves with their states.
            Main main = Ui("Main", root.transform).AddComponent<Main>();
            Canvas canvas = Ui("Canvas", root.transform).AddComponent<Canvas>();
            main.Canvas = canvas;
            Transform screens = canvas.transform;

            // The waiting dialog is wired into Main and then made inactive, so it stays hidden
            // after the root wakes until a reason shows it.
            GameObject inProgress = Ui("InProgressDialog", screens, typeof(InProgressDialogController));
            main.InProgressDialogController = inProgress.GetComponent<InProgressDialogController>();
            inProgress.SetActive(false);

            GameObject signIn = Ui("SignInScreen", screens, typeof(SignInUiController), typeof(SignInController));
            // SignInUiController.Awake registers this button's click, so the field must be set
            // before activation.
            Set(signIn.GetComponent<SignInUiController>(), "SignInButton", ButtonOf<GameActionButton>("SignInButton", signIn.transform));

            GameObject youLeft = Dialog("YouLeftDialog", screens, typeof(YouLeftDialogController));
            Set(youLeft.GetComponent<YouLeftDialogController>(), "CloseButton", ButtonOf<DialogActionButton>("YouLeftCloseButton", youLeft.transform));

            GameObject difficulty = Ui("DifficultySelectScreen", screens, typeof(DifficultySelectUiController));
            Set(difficulty.GetComponent<DifficultySelectUiController>(), "CloseButton", ButtonOf<GameActionButton>("DifficultyCloseButton", difficulty.transform));
            // Each level's button goes into a field named after it, e.g. EasyButton, on an object
            // of the same name for Host to tap.
            foreach (string level in new[] { "Easy", "Medium", "Hard", "Insane" }) {
                Set(difficulty.GetComponent<DifficultySelectUiController>(), level + "Button", ButtonOf<GameActionButton>(level + "Button", difficulty.transform));
            }

            GameObject header = Ui("TournamentHeader", screens, typeof(TournamentNameAndTitleSwitcherController));
            // The name and title start with these layouts, which Host.Header reads back: 300 by 60
            // at (0, -40) aligned middle-left, and 300 by 40 at (0, -90) centered.
            Text name = Child<Text>("TournamentName", header.transform);
            name.rectTransform.sizeDelta = new Vector2(300f, 60f);
            name.rectTransform.anchoredPosition = new Vector2(0f, -40f);
            name.alignment = TextAnchor.MiddleLeft;
            Text title = Child<Text>("TournamentTitle", header.transform);
            title.rectTransform.sizeDelta = new Vector2(300f, 40f);
            title.rectTransform.anchoredPosition = new Vector2(0f, -90f);
            title.alignment = TextAnchor.MiddleCenter;
            Set(header.GetComponent<TournamentNameAndTitleSwitcherController>(), "TournamentNameRectTransform", name.rectTransform);
            Set(header.GetComponent<TournamentNameAndTitleSwitcherController>(), "TournamentTitleRectTransform", title.rectTransform);

            canvas.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            GameObject rank = Ui("RankScreen", screens, typeof(RankUiController), typeof(RankController));
            ScrollViewController rankList = List("RankList", rank.transform);
            // One cell object a rank, named RankCell0 upward, so the list holds as many cells as
            // RankUiController makes rows.
            for (int i = 0; i < BubbleShooterBattleData.Ranks.Length; i++) {
                RankCell("RankCell" + i, rankList.GetContent());
            }
            Set(rank.GetComponent<RankUiController>(), "ScrollViewController", rankList);
            // Both splitter sprites are blank and differ only by name.
            Set(rank.GetComponent<RankUiController>(), "SectionSplitter", Blank("SectionSplitter"));
            Set(rank.GetComponent<RankUiController>(), "RankSplitter", Blank("RankSplitter"));

            // The leaderboard: a 600-unit high list whose 400-unit content is flush with its top.
            GameObject leaderboard = Ui("Leaderboard", screens, typeof(ScrollViewAboveBellowContentController));
            ScrollViewController board = List("LeaderboardList", leaderboard.transform);
            ((RectTransform)board.transform).sizeDelta = new Vector2(400f, 600f);
            board.GetContent().sizeDelta = new Vector2(400f, 400f);
            // The content's world y starts at 50; Host's scroll event shifts it from there.
            board.GetContent().position = new Vector3(0f, 50f, 0f);
            // Two rows, each with its own background color; Host.Fill prints a shown fill's color.
            board.SetRows(new List<AbstractCellData> {
                new LeaderboardCellData { BackgroundColor = new Color32(200, 160, 40, 255) },
                new LeaderboardCellData { BackgroundColor = new Color32(20, 60, 120, 255) },
            });
            ScrollViewAboveBellowContentController fills = leaderboard.GetComponent<ScrollViewAboveBellowContentController>();
            Set(fills, "ScrollViewController", board);
            // Each edge gets one image, set both as the controller's image field and as its
            // transform field, e.g. TopBackgroundImage and TopBackgroundTransform.
            foreach (string edge in new[] { "Top", "Bottom" }) {
                Image fill = Child<Image>(edge + "Background", leaderboard.transform);
                Set(fills, edge + "BackgroundImage", fill);
                Set(fills, edge + "BackgroundTransform", fill.rectTransform);
            }

            // The rank info dialog gets its own icon, a name text, and a close button named
            // RankInfoCloseButton.
            GameObject rankInfo = Dialog("RankInfoDialog", screens, typeof(RankInfoDialogController));
            Set(rankInfo.GetComponent<RankInfoDialogController>(), "RankIconController", RankIcon("RankInfoIcon", rankInfo.transform));
            Set(rankInfo.GetComponent<RankInfoDialogController>(), "NameText", Child<Text>("Name", rankInfo.transform));
            Set(rankInfo.GetComponent<RankInfoDialogController>(), "CloseButton", ButtonOf<DialogActionButton>("RankInfoCloseButton", rankInfo.transform));

            // Each dialog's buttons are prefixed with its name, e.g. ChallengeFriendsInviteButton
            // and ChallengeFriendsCloseButton, so a tap by name reaches one dialog only.
            foreach (string invite in new[] { "ChallengeFriends", "InviteFriends" }) {
                GameObject dialog = Dialog(invite + "Dialog", screens, invite == "InviteFriends" ? typeof(InviteFriendsDialogController) : typeof(ChallengeFriendsDialogController));
                Set(dialog.GetComponent<InviteFriendsDialogController>(), "InviteButton", ButtonOf<DialogActionButton>(invite + "InviteButton", dialog.transform));
                Set(dialog.GetComponent<InviteFriendsDialogController>(), "CloseButton", ButtonOf<DialogActionButton>(invite + "CloseButton", dialog.transform));
            }

            // Activation runs every Awake with the fields above already set; objects made
            // inactive, such as the dialogs, stay asleep until shown.
            root.SetActive(true);
            return root;
        }

        /// <summary>A UI object with a RectTransform and the given components, under the parent.</summary>
        public static GameObject Ui(string name, Transform parent, params Type[] components) {
            // The RectTransform is given at creation, so every object made here can have its
            // transform cast to RectTransform.
            GameObject gameObject = new GameObject(name, typeof(RectTransform));
            gameObject.transform.parent = parent;
            // Components are added in the order given.
            foreach (Type type in components) {
                gameObject.AddComponent(type);
            }
            return gameObject;
        }

        /// <summary>A scroll view: its ScrollRect and list on one object, its content a child.</summary>
        private static ScrollViewController List(string name, Transform parent) {
            // The ScrollRect's content is a child named Content, the name Host uses in
            // RankList/Content.
            GameObject list = Ui(name, parent, typeof(ScrollRect), typeof(ScrollViewController));
            list.GetComponent<ScrollRect>().content = (RectTransform)Ui("Content", list.transform).transform;
            Set(list.GetComponent<ScrollViewController>(), "ScrollRect", list.GetComponent<ScrollRect>());
            return list.GetComponent<ScrollViewController>();
        }

        private static void RankCell(string name, Transform parent) {
            // The child names below are the ones Host.RankCells reads: RankIcon, SectionBonusText,
            // SectionName, Splitter, RankSplitterText and Shine.
            RankCellController cell = Ui(name, parent, typeof(RankCellController), typeof(Animator)).GetComponent<RankCellController>();
            Set(cell, "RankSplitterText", Child<Text>("RankSplitterText", cell.transform));
            Set(cell, "SectionBonusText", Child<Text>("SectionBonusText", cell.transform));
            Set(cell, "SplitterImage", Child<Image>("Splitter", cell.transform));
            Set(cell, "ShineRectTransform", Ui("Shine", cell.transform).transform);
            Set(cell, "SectionNameLocalizer", Ui("SectionName", cell.transform, typeof(Text), typeof(Localizer)).GetComponent<Localizer>());
            Set(cell, "RankIconController", RankIcon("RankIcon", cell.transform));
            Set(cell, "RankNameGlow", Child<Glow>("RankName", cell.transform));
            // The pulse animator sits on the cell object itself, not on a child.
            Set(cell, "DiamondPulsate", cell.GetComponent<Animator>());
        }

        private static RankIconController RankIcon(string name, Transform parent) {
            RankIconController icon = Ui(name, parent, typeof(Image), typeof(RankIconController)).GetComponent<RankIconController>();
            // One blank icon a rank, named RankIcon plus the rank's Id, so a printed sprite name
            // shows which rank's icon is set.
            Set(icon, "RankIcons", Array.ConvertAll(BubbleShooterBattleData.Ranks, each => Blank("RankIcon" + each.Id)));
            return icon;
        }

        /// <summary>Missing art: a blank sprite.</summary>
        private static Sprite Blank(string name) {
            return new Sprite { name = name };
        }

        /// <summary>A dialog: hidden until its dialog state shows it.</summary>
        private static GameObject Dialog(string name, Transform parent, params Type[] components) {
            GameObject dialog = Ui(name, parent, components);
            // Made inactive at once, so the dialog's Awake waits until the dialog is first shown.
            dialog.SetActive(false);
            return dialog;
        }

        /// <summary>
        /// Makes an object with a Button and the action component T, such as GameActionButton, and
        /// returns T.
        /// </summary>
        private static T ButtonOf<T>(string name, Transform parent) where T : Component {
            return Ui(name, parent, typeof(Button), typeof(T)).GetComponent<T>();
        }

        private static T Child<T>(string name, Transform parent) where T : Component {
            return Ui(name, parent, typeof(T)).GetComponent<T>();
        }

        /// <summary>Sets a serialized field, as the engine does when it loads the scene.</summary>
        private static void Set(object target, string field, object value) {
            FieldInfo info = null;
            // Walks up from the runtime type because GetField on a derived type doesn't return a
            // base class's private fields. A field that no type declares runs the walk past object
            // to a null type, which throws.
            for (Type type = target.GetType(); info == null; type = type.BaseType) {
                info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            }
            info.SetValue(target, value);
        }
    }
}
