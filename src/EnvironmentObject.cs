/*
 * Places a textured, lit 3D model at a fixed world position and runs a per-player collision hook
 * on each Update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;

namespace CyteRix
{
    class EnvironmentObject
    {
        Vector3 m_Position;
        ModelObject m_Model;

        Vector2 m_Rotation;

        public EnvironmentObject(Vector3 position, string modelName)
        {
            m_Position = position;
            m_Rotation = Vector2.Zero;
            // Asset names are built from one base name: "Rock" loads "RockModel" and the texture
            // "RockTexture"; the model is drawn at five times its size.
            m_Model = new ModelObject(modelName + "Model", "Effects", XNACS1Lib.EFFECTS.TECHNIQUES.POINTLIGHT);
            m_Model.Texture = modelName + "Texture";
            m_Model.Scale = new Vector3(5, 5, 5);
            m_Model.Translation = m_Position;
        }

        public void Update(List<Player> players)
        {
            foreach(Player p in players)
            {
                HandleCollision(p);
            }
        }
        
        private void HandleCollision(Player player)
        {
        }
    }
}
