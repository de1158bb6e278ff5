using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace CyteRix
{
    /// <summary>
    /// Holds the names that describe one level: background music, terrain texture, thumbnail,
    /// description and title.
    /// </summary>
    public class Map
    {
        //Think of this as bg music
        private string m_MapName;

        //Think of this as a texture
        private string m_Terrain;

        private string m_Thumbnail;

        private string m_Description;

        private string m_Title;


        /// <summary>
        /// Instantion a map. Requires the name (bg music), the terrain(texture), and the thumbnail
        /// </summary>
        public Map(string name, string thumbnail, string terrain, string description, string title)
        {
            m_MapName = name;
            m_Terrain = terrain;
            m_Thumbnail = thumbnail;
            m_Description = description;
            m_Title = title;

        }

        public void Update()
        {
        }

        public void End()
        {
        }

        /// <summary>
        /// Alias for bg music
        /// </summary>
        public string MapName
        {
            get { return m_MapName; }
        }

        /// <summary>
        /// Alias for terrain
        /// </summary>
        public string Terrain
        {
            get { return m_Terrain; }
        }

        /// <summary>
        /// Alias for thumbnail
        /// </summary>
        public string Thumbnail
        {
            get { return m_Thumbnail; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        public string Title
        {
            get { return m_Title; }
        }

     
    }
}
