// Renderer stand-in for XNACS1Lib's 3D part: the model and terrain art is missing and nothing 3D is
// drawn. What the game computes with is real: a model's pose and bounding sphere (4 times its
// largest scale), the flat terrain's size, heights and ground contact, and the perspective camera.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    public class EFFECTS
    {
        public enum TECHNIQUES { TINT, Textured, ForwardLighting, DIFFUSE, TEXTURE_MODULATION, POINTLIGHT }
    }

    public class ModelObject
    {
        internal static List<ModelObject> s_DrawSet = new List<ModelObject>();

        const float PLACEHOLDER_RADIUS = 4;

        public ModelObject(string model, string effect, EFFECTS.TECHNIQUES technique)
        {
            Model = model;
            Scale = Vector3.One;
            Tint = Color.White;
            AddToAutoDrawSet();
        }

        public string Model { get; private set; }
        public string Texture { get; set; }
        public Vector3 Translation { get; set; }
        public Vector3 Rotation { get; set; }
        public Vector3 Scale { get; set; }
        public Color Tint { get; set; }

        public float Radius
        {
            get { return PLACEHOLDER_RADIUS * Math.Max(Scale.X, Math.Max(Scale.Y, Scale.Z)); }
        }

        public bool Collided(ModelObject other)
        {
            return (Translation - other.Translation).Length() < Radius + other.Radius;
        }

        public void AddToAutoDrawSet()
        {
            if (!s_DrawSet.Contains(this))
            {
                s_DrawSet.Add(this);
            }
        }

        public void RemoveFromAutoDrawSet()
        {
            s_DrawSet.Remove(this);
        }
    }

    /// <summary>
    /// Flat ground at height 0 over 512 x 512, under a 96 high sky: the heightmap art is missing.
    /// </summary>
    public class Terrain
    {
        public float MaxWidth { get { return 512; } }
        public float MaxDepth { get { return 512; } }
        public float MinHeight { get { return 0; } }
        public float MaxHeight { get { return 96; } }

        public Vector3 Center
        {
            get { return new Vector3(MaxWidth / 2, 0, MaxDepth / 2); }
        }

        public void Load(string heightmap, string texture)
        {
        }

        public float GetHeightAt(float x, float z)
        {
            return 0;
        }

        /// <summary>
        /// The ground's normal while the model's sphere reaches below it, else zero.
        /// </summary>
        public Vector3 Collided(ModelObject model)
        {
            Vector3 p = model.Translation;
            return p.Y - model.Radius < GetHeightAt(p.X, p.Z) ? Vector3.Up : Vector3.Zero;
        }

        public void Update(Vector3 lightDirection)
        {
        }

        public void DrawTerrain()
        {
        }

        public void RemoveFromAutoDrawSet()
        {
        }
    }

    public class XNACS1PerspectiveCamera
    {
        public XNACS1PerspectiveCamera()
        {
            LookAtTarget = Vector3.UnitZ;
        }

        public Vector3 Position { get; set; }
        public Vector3 LookAtTarget { get; set; }

        public Vector3 Up
        {
            get { return Vector3.Up; }
        }

        /// <summary>
        /// Moves the camera, keeping the direction it looks in.
        /// </summary>
        public void MoveCameraTo(Vector3 position)
        {
            LookAtTarget += position - Position;
            Position = position;
        }

        /// <summary>
        /// Turns to absolute yaw and pitch from looking along +Z; a positive pitch looks down.
        /// </summary>
        public void RotateCameraTo(float yaw, float pitch)
        {
            LookAtTarget = Position + new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), -(float)Math.Sin(pitch),
                (float)(Math.Cos(yaw) * Math.Cos(pitch)));
        }
    }
}
