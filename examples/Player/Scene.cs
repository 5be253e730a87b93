using System;
using System.Reflection;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.Controller.Dialog;
using Renrebex.BubbleShooterBattle.Controller.Logic;
using Renrebex.BubbleShooterBattle.Controller.Ui;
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
            root.SetActive(false);

            Main main = Ui("Main", root.transform).AddComponent<Main>();
            Canvas canvas = Ui("Canvas", root.transform).AddComponent<Canvas>();
            main.Canvas = canvas;
            Transform screens = canvas.transform;

            GameObject inProgress = Ui("InProgressDialog", screens, typeof(InProgressDialogController));
            main.InProgressDialogController = inProgress.GetComponent<InProgressDialogController>();
            inProgress.SetActive(false);

            GameObject signIn = Ui("SignInScreen", screens, typeof(SignInUiController), typeof(SignInController));
            Set(signIn.GetComponent<SignInUiController>(), "SignInButton", ButtonOf<GameActionButton>("SignInButton", signIn.transform));

            GameObject youLeft = Dialog("YouLeftDialog", screens, typeof(YouLeftDialogController));
            Set(youLeft.GetComponent<YouLeftDialogController>(), "CloseButton", ButtonOf<DialogActionButton>("YouLeftCloseButton", youLeft.transform));

            GameObject difficulty = Ui("DifficultySelectScreen", screens, typeof(DifficultySelectUiController));
            Set(difficulty.GetComponent<DifficultySelectUiController>(), "CloseButton", ButtonOf<GameActionButton>("DifficultyCloseButton", difficulty.transform));
            foreach (string level in new[] { "Easy", "Medium", "Hard", "Insane" }) {
                Set(difficulty.GetComponent<DifficultySelectUiController>(), level + "Button", ButtonOf<GameActionButton>(level + "Button", difficulty.transform));
            }

            GameObject header = Ui("TournamentHeader", screens, typeof(TournamentNameAndTitleSwitcherController));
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

            root.SetActive(true);
            return root;
        }

        /// <summary>A UI object with a RectTransform and the given components, under the parent.</summary>
        public static GameObject Ui(string name, Transform parent, params Type[] components) {
            GameObject gameObject = new GameObject(name, typeof(RectTransform));
            gameObject.transform.parent = parent;
            foreach (Type type in components) {
                gameObject.AddComponent(type);
            }
            return gameObject;
        }

        /// <summary>A dialog: hidden until its dialog state shows it.</summary>
        private static GameObject Dialog(string name, Transform parent, params Type[] components) {
            GameObject dialog = Ui(name, parent, components);
            dialog.SetActive(false);
            return dialog;
        }

        private static T ButtonOf<T>(string name, Transform parent) where T : Component {
            return Ui(name, parent, typeof(Button), typeof(T)).GetComponent<T>();
        }

        private static T Child<T>(string name, Transform parent) where T : Component {
            return Ui(name, parent, typeof(T)).GetComponent<T>();
        }

        /// <summary>Sets a serialized field, as the engine does when it loads the scene.</summary>
        private static void Set(object target, string field, object value) {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }
    }
}
