/*
 * Plain data for one maze cell: a visited flag, four wall flags and a goal flag.
 */
using System.Security.Cryptography;
using System.Collections.Concurrent;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MazeCell
{
    public bool IsVisited;
    public bool WallRight;
    public bool WallFront;
    public bool WallLeft;
    public bool WallBack;
    public bool IsGoal;
}
