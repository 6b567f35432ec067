using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One widget on an admin page. Handler is only used by buttons; text fields write their edits back
/// into Text each frame.
/// </summary>
public class AdminElement
{
    public AdminElementType ElementType;
    public string Text;
    public Action<AdminElement> Handler;
    public Color? BGColorOverride;
    public int HeightMultiplier;

    public AdminElement(AdminElementType elementType, string text = "", Action<AdminElement> handler = null, Color? bgColorOverride = null, int heightMultiplier = 1)
    {
        ElementType = elementType;
        Text = text;
        Handler = handler;
        BGColorOverride = bgColorOverride;
        HeightMultiplier = heightMultiplier;
    }
}

/// <summary>
/// Base for all admin pages: draws the full-screen box, title, back and close buttons, then the
/// page content inside an inset area.
/// </summary>
public abstract class AdminPage
{
        private const string CLOSE_TEXT = "X";
        private const string BACK_TEXT = "Back";

        private Rect FullScreenDimension;
        private Rect PageDimension;

        private float ElementHeight;
        protected float ElementWidth;

        protected AdminController Controller;
        private Vector2 ScrollPosition = Vector2.zero;

        protected abstract string GetTitle();
        protected abstract void Draw();

        public AdminPage(AdminController controller)
        {
            Controller = controller;
        }

        public void Show()
        {
            ShowPage();
        }

        protected void ShowPage()
        {
            ConfigureScreenParams();
            // Screen size is read every frame, so rotation or resolution changes are followed
            // without re-creating pages.
            GUI.Box(FullScreenDimension, GetTitle());
            DrawBackAndCloseButton();

            GUILayout.BeginArea(PageDimension);
            Draw();
            GUILayout.EndArea();
        }

        protected void DrawElements(List<List<AdminElement>> elements, bool isScrollable = false)
        {
            if(isScrollable)
            {
                // Vertical bar always shown; the scroll position is kept per page object, so each
                // page remembers where it was.
                ScrollPosition = GUILayout.BeginScrollView(ScrollPosition, false, true);
            }
            foreach (var row in elements)
            {
                GUILayout.BeginHorizontal();
                for (int i = 0; i < row.Count; i++)
                {
                    var element = row[i];

                    // The previous colour is saved so an override only tints its own element.
                    var oldColor = GUI.backgroundColor;
                    if(element.BGColorOverride != null)
                        GUI.backgroundColor = element.BGColorOverride.Value;
                    switch (element.ElementType)
                    {
                        case AdminElementType.BUTTON:
                            if (GUILayout.Button(element.Text, GUILayout.Height(ElementHeight * element.HeightMultiplier)))
                            {
                                // A button with no handler throws here, since Handler is invoked
                                // without a check.
                                element.Handler(element);
                            }
                            break;
                        case AdminElementType.TEXT_FIELD:
                            element.Text = GUILayout.TextField(element.Text, GUILayout.Height(ElementHeight));
                            break;
                        case AdminElementType.TEXT_AREA:
                            GUILayout.TextArea(element.Text);
                            break;
                        case AdminElementType.LABEL:
                            GUILayout.Label(element.Text);
                            break;
                        default:
                            break;
                    }
                    if(element.BGColorOverride != null)
                        GUI.backgroundColor = oldColor;
                }
                GUILayout.EndHorizontal();
            }
            if(isScrollable)
            {
                GUILayout.EndScrollView();
            }
        }

        protected void DrawBackAndCloseButton()
        {
            GUILayout.BeginHorizontal();
            if (Controller.State != AdminState.OFF && Controller.State != AdminState.HOME)
            {
                if (GUILayout.Button(BACK_TEXT, GUILayout.Height(Screen.height/10), GUILayout.Width(Screen.height/4)))
                {
                    Controller.State = AdminState.HOME;
                }
                // Fills the gap so the close button sits at the right edge; it subtracts the back
                // button width and close button width plus a further tenth of the height as
                // margin.
                GUILayout.Space(Screen.width - Screen.height/10 - Screen.height/10 - Screen.height/4);
            }
            else
            {
                GUILayout.Space(Screen.width - Screen.height / 10);
            }
            if (GUILayout.Button(CLOSE_TEXT, GUILayout.Height(Screen.height / 10), GUILayout.Width(Screen.height / 10)))
            {
                Controller.State = AdminState.OFF;
            }
            GUILayout.EndHorizontal();
        }

        private void ConfigureScreenParams()
        {
            FullScreenDimension = new Rect(0, 0, Screen.width, Screen.height);
            PageDimension = new Rect(Screen.width * 0.05f, Screen.height * 0.1f, Screen.width * 0.9f, Screen.height * 0.8f);

            // Integer division before conversion, e.g. height 1080 gives 135.
            ElementHeight = Screen.height / 8;
            ElementWidth = Screen.width / 30;

            // Wide scrollbars, a thirtieth of the screen, make them usable by touch.
            GUI.skin.verticalScrollbar.fixedWidth = ElementWidth;
            GUI.skin.verticalScrollbarThumb.fixedWidth = ElementWidth;
        }
}
