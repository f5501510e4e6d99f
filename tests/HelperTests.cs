/*
 * Checks a maze generator's connectivity, two components that move their object each frame, and
 * gesture recognizers that turn state changes into events. The frame tests call
 * UnityEngine.Loop.RunFrame by hand, so game time advances only as the test steps it. The assembly
 * attribute turns off xUnit's parallel runs for every test in the assembly, since tests share
 * static state such as the frame loop, the console writer and the logged-in role.
 */
using System.Collections.Generic;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests
{
    [Fact]
    public void MazeJoinsEveryCell()
    {
        // For 8 by 7 cells the array is 2·8+1 = 17 by 2·7+1 = 15: cells sit at odd indices, with
        // wall or passage squares between them and around the edge.
        int[,] maze = MigongGenerator.Generate(8, 7);
        Assert.Equal(17, maze.GetLength(0));
        Assert.Equal(15, maze.GetLength(1));
        // Depth-first flood fill from cell (1, 1) over squares holding 2; neighbours are indexed
        // without bounds checks, so any square the fill reaches must not lie on the border.
        var seen = new HashSet<(int, int)> { (1, 1) };
        var todo = new Stack<(int, int)>(seen);
        while (todo.Count > 0)
        {
            var (x, y) = todo.Pop();
            foreach (var (nx, ny) in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
                if (maze[nx, ny] == 2 && seen.Add((nx, ny))) todo.Push((nx, ny));
        }
        // Every cell (2x+1, 2y+1) must be reached, and the count check after it fails if more
        // walls are opened than a tree needs, which would form a loop.
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 7; y++)
                Assert.Contains((2 * x + 1, 2 * y + 1), seen);
        // a tree over 56 cells: 56 cells and 55 opened walls
        Assert.Equal(56 + 55, seen.Count);
    }
}

public class FrameLoopTests
{
    [Fact]
    public void RotateSpinsAboutUpAtSpeedTimes35PerSecond()
    {
        var rotate = new UnityEngine.GameObject("spinner").AddComponent<Rotate>();
        // By the test's name, 175 degrees after one second is 35 per second times a speed of 5.
        for (int i = 0; i < 30; i++) UnityEngine.Loop.RunFrame();
        // 30 frames of 1/30 s
        Assert.Equal(175f, rotate.transform.localEulerAngles.y, 2);
        UnityEngine.Object.Destroy(rotate.gameObject);
    }

    [Fact]
    public void ParabolaMovesUntilItsTimeRunsOut()
    {
        var motion = new UnityEngine.GameObject("ball").AddComponent<ParabolaMotion>();
        // Taking the arguments as start velocity, acceleration and a 1 s duration, the end point
        // is x = 3·1 = 3 and y = 3·1 − ½·6·1² = 0; the bounds below allow for stepping in 1/30 s
        // frames.
        motion.Init(new UnityEngine.Vector3(3, 3, 0), new UnityEngine.Vector3(0, -6, 0), 1f);
        motion.Go();
        // Capped at 40 frames so a motion that never stops fails the assertion instead of looping
        // forever.
        for (int i = 0; i < 40 && motion.Going; i++) UnityEngine.Loop.RunFrame();
        Assert.False(motion.Going);
        var p = motion.transform.localPosition;
        Assert.Equal(3f, p.x, 0);
        Assert.InRange(p.y, -0.01f, 0.3f);

        var held = new UnityEngine.GameObject("held").AddComponent<ParabolaMotion>();
        // With the extra true argument and zero acceleration, two frames leave x at 0 while Going
        // stays true.
        held.Init(new UnityEngine.Vector3(3, 3, 0), UnityEngine.Vector3.zero, 1f, true);
        held.Go();
        UnityEngine.Loop.RunFrame();
        UnityEngine.Loop.RunFrame();
        Assert.Equal(0f, held.transform.localPosition.x);
        Assert.True(held.Going);
    }
}

public class GestureTests
{
    public class Drag : ContinuousGesture { }
    public class Tap : DiscreteGesture { }
    /// <summary>
    /// These subclasses let a test set the gesture state and call Reset directly, without touch
    /// input.
    /// </summary>
    public class DragRecognizer : ContinuousGestureRecognizer<Drag>
    {
        public void Touch(GestureRecognitionState s) { Gesture.State = s; }
        public void Clear() { Reset(Gesture); }
    }
    public class TapRecognizer : DiscreteGestureRecognizer<Tap>
    {
        public void Touch(GestureRecognitionState s) { Gesture.State = s; }
    }

    [Fact]
    public void ContinuousRaisesStartedEndedAndFailedAfterStart()
    {
        var r = new UnityEngine.GameObject("drag").AddComponent<DragRecognizer>();
        var phases = new List<ContinuousGesturePhase>();
        r.OnGesture += g => phases.Add(g.Phase);
        // Six state changes give four events: InProgress raises nothing, Failed right after Clear
        // raises nothing, and Failed after Started is reported as Ended.
        r.Touch(GestureRecognitionState.Started);
        r.Touch(GestureRecognitionState.InProgress);
        r.Touch(GestureRecognitionState.Ended);
        r.Clear();
        r.Touch(GestureRecognitionState.Failed);
        r.Touch(GestureRecognitionState.Started);
        r.Touch(GestureRecognitionState.Failed);
        Assert.Equal(new[] { ContinuousGesturePhase.Started, ContinuousGesturePhase.Ended,
            ContinuousGesturePhase.Started, ContinuousGesturePhase.Ended }, phases);
    }

    [Fact]
    public void DiscreteRaisesOnlyWhenRecognized()
    {
        var r = new UnityEngine.GameObject("tap").AddComponent<TapRecognizer>();
        int raised = 0;
        r.OnGesture += g => raised++;
        r.Touch(GestureRecognitionState.Started);
        r.Touch(GestureRecognitionState.Failed);
        Assert.Equal(0, raised);
        r.Touch(GestureRecognitionState.Recognized);
        Assert.Equal(1, raised);
    }
}
