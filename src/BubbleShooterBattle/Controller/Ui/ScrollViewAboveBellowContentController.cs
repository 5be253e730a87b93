/*
 * Fills the empty strips above and below a scroll view's content with backgrounds coloured like
 * the nearest cell. These strips appear when the content is pulled past an edge of the viewport or
 * is shorter than it. On every scroll change, and once at Start, it measures both edges in world
 * space and converts the gaps to canvas units. It then resizes the two background rects and shows
 * each one only while its height is positive.
 */
namespace Renrebex.BubbleShooterBattle.Controller.Ui {

    using Renrebex.BubbleShooterBattle.Controller.UI.Cell;
    using Renrebex.UI;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// Responsible for dynamically updating the background behind and above content
    /// inside a <see cref="ScrollViewController"/>.
    /// </summary>
    public class ScrollViewAboveBellowContentController : UIBehaviour {

        [SerializeField] private ScrollViewController ScrollViewController;
        [SerializeField] private RectTransform ScrollViewControllerTransform;

        [SerializeField] private Image TopBackgroundImage;
        [SerializeField] private RectTransform TopBackgroundTransform;
        [SerializeField] private Image BottomBackgroundImage;
        [SerializeField] private RectTransform BottomBackgroundTransform;

        /// <summary>
        /// Colour for a visible strip when the scroll view holds no cells.
        /// </summary>
        private Color DefaultColor = new Color32(45, 86, 134, 255);

        /// <summary>
        /// Gets or sets a value indicating whether or not the screen is in preliminary results mode.
        /// </summary>
        /// <value><c>true</c> if preliminary results; otherwise, <c>false</c>.</value>
        public bool PreliminaryResults { get; set; }

        protected override void Awake() {
            base.Awake();

            // Registered in Awake and removed in OnDestroy, so each instance keeps exactly one
            // listener for its lifetime.
            ScrollViewController.GetScrollRect().onValueChanged.AddListener(OnValueChanged);
        }

        protected override void OnDestroy() {
            base.OnDestroy();

            ScrollViewController.GetScrollRect().onValueChanged.RemoveListener(OnValueChanged);
        }

        protected override void Start() {
            base.Start();

            // Lays out the backgrounds once before any scroll event happens, so they match the
            // starting position; the argument is ignored.
            OnValueChanged(Vector2.zero);
        }

        private void OnValueChanged(Vector2 val) {
            // In preliminary results mode the top strip is 90 units taller than the gap, so it
            // stays visible even when the content top meets the viewport top.
            float padding = PreliminaryResults ? 90f : 0f;

            Vector3[] contentCorners = new Vector3[4];
            Vector3[] outerCorners = new Vector3[4];

            ScrollViewController.GetContent().GetWorldCorners(contentCorners);
            (ScrollViewController.transform as RectTransform).GetWorldCorners(outerCorners);

            // Unity returns world corners as bottom-left, top-left, top-right and bottom-right, so
            // index 0 gives the bottom edge and index 2 the top edge.
            var contentBottom = contentCorners[0].y;
            var contentTop = contentCorners[2].y;
            var outerBottom = outerCorners[0].y;
            var outerTop = outerCorners[2].y;

            var canvasScale = Main.Instance.Canvas.transform.localScale.y;
            // Dividing by the canvas scale turns world distance into canvas units; for example, a
            // 50-unit world gap at scale 0.5 becomes 100.
            var bottomSpacingHeight = (outerBottom - contentBottom) / canvasScale;
            var topSpacingHeight = (outerTop - contentTop) / canvasScale;

            TopBackgroundTransform.sizeDelta = new Vector2(TopBackgroundTransform.sizeDelta.x, topSpacingHeight + padding);
            // The bottom gap is negated because outerBottom minus contentBottom is negative when
            // the content's bottom sits above the viewport's bottom: outer 0 and content 50 at
            // scale 0.5 give -100, so the height is 100.
            BottomBackgroundTransform.sizeDelta = new Vector2(BottomBackgroundTransform.sizeDelta.x, -bottomSpacingHeight);

            bool topBackgroundNeeded = topSpacingHeight + padding > 0f;
            bool bottomBackgroundNeeded = -bottomSpacingHeight > 0f;

            TopBackgroundImage.enabled = topBackgroundNeeded;
            BottomBackgroundImage.enabled = bottomBackgroundNeeded;

            if (topBackgroundNeeded) {
                if (ScrollViewController.Count == 0) {
                    TopBackgroundImage.color = DefaultColor;
                } else {
                    // The top strip copies the first cell's colour and the bottom strip the last
                    // cell's, so each blends into the cell next to it.
                    TopBackgroundImage.color = (ScrollViewController[0] as LeaderboardCellData).BackgroundColor;
                }
            }

            if (bottomBackgroundNeeded) {
                if (ScrollViewController.Count == 0) {
                    BottomBackgroundImage.color = DefaultColor;
                } else {
                    BottomBackgroundImage.color = (ScrollViewController[ScrollViewController.Count - 1] as LeaderboardCellData).BackgroundColor;
                }
            }
        }

    }

}
