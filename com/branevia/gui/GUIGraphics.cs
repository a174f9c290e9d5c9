/*
 * Draws a straight line in IMGUI by stretching a one-pixel white texture into a rotated rectangle.
 * The constructor builds that texture once, and DrawLine changes GUI.matrix and GUI.color around a
 * single GUI.DrawTexture call, then restores the saved values.
 */
using UnityEngine;
using com.branevia.display;

namespace com.branevia.gui
{
    public class GUIGraphics
    {
        public Texture2D _dot;

        public GUIGraphics()
        {
            _dot = new Texture2D(1, 1, TextureFormat.RGB24, false);
            _dot.SetPixel(0,0,Color.white);
            _dot.Apply();
        }

        public void DrawLine(Vector2 p_p0, Vector2 p_p1,float p_thickness,Color p_color,float p_alpha){
            Vector2 distance = p_p1-p_p0;
            
            // A zero-length line returns here, before any GUI state is saved and before the
            // direction is divided by its length.
            if(distance.magnitude <= 0)return;

            Matrix4x4 bkpGUIMatrix = GUI.matrix;
             Color bkpBkgColor      = GUI.backgroundColor;
            Color bkpContentColor  = GUI.contentColor;
            Color bkpColor         = GUI.color;

            distance = distance/distance.magnitude;

            // Turns the unit direction into an angle from 0 to 2π: acos gives 0 to π, so a
            // direction with positive y uses 2π minus it, and (0, 1) gives 3π/2, or 270 degrees.
            float angle = ((distance.y <= 0f)? 0f : 2f * Mathf.PI)
                + ((distance.y <= 0f)? 1f : -1f) * Mathf.Acos(distance.x);

            angle *= Mathf.Rad2Deg;
            float length = Vector2.Distance(p_p0,p_p1);
          

            Matrix4x4 matrix;
            Vector3 guiMatrixV = GUI.matrix.GetRow(2);
            Quaternion rotation = Quaternion.AngleAxis(angle,Vector3.back);
            matrix = Matrix4x4.identity;
            // Applied right to left to the rectangle: move p0 to the origin, shift by half the
            // thickness so the rectangle is centred on the line, rotate, then move back to p0 less
            // the x and y of GUI.matrix row 2.
            matrix *= Matrix4x4.TRS(new Vector3(p_p0.x - guiMatrixV.x,p_p0.y- guiMatrixV.y),Quaternion.identity, Vector3.one);
            matrix *= Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
            matrix *= Matrix4x4.TRS(new Vector3(0f,-p_thickness * 0.5f), Quaternion.identity, Vector3.one);
            matrix *= Matrix4x4.TRS(new Vector3(-p_p0.x,-p_p0.y), Quaternion.identity, Vector3.one); 

            GUI.matrix *= matrix;
             
            p_color.a = p_alpha;
            GUI.color = p_color;
            GUI.DrawTexture(new Rect(p_p0.x,p_p0.y,length,p_thickness),_dot, ScaleMode.StretchToFill, true);

            GUI.backgroundColor = bkpBkgColor;
            GUI.contentColor    = bkpContentColor;
            GUI.color           = bkpColor;
            GUI.matrix          = bkpGUIMatrix;
        }
    }

}
