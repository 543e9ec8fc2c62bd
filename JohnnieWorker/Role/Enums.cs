/*
 * Defines facing directions and character states; each enum starts with a None member equal to
 * zero, its default value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using HelpEngineV2;
using HelpEngineV2.Physics;
using HelpEngineV2.Visual;
using JohnnieWorker.Data;

namespace JohnnieWorker.Role
{
    public enum AspectEnum : int { None = 0, Left, Right }
    public enum JohnnieStateEnum : int { None = 0, Move, Jump, Fall, Falling, Squat, Climb, Die }
}
