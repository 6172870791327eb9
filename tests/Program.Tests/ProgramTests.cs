using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

// Each test starts the built Program.exe with mono as a user would, reads its console and stops it.
public sealed class ProgramTests {
    private static readonly string Exe =
        Path.Combine(AppContext.BaseDirectory, "../../../../../src/bin/Debug/net48/Program.exe");
    private static readonly string Wall = new string('1', 31);
    private static readonly string[] Headings = { "up", "right", "down", "left" };

    // Reads the console until done says so, or until half a minute has passed.
    private static List<string> Run(Func<List<string>, bool> done) {
        var lines = new List<string>();
        using (Process process = Process.Start(new ProcessStartInfo("mono", Exe) { RedirectStandardOutput = true }))
        using (new Timer(_ => process.Kill(), null, 30000, Timeout.Infinite)) {
            while (!done(lines) && process.StandardOutput.ReadLine() is string line) {
                lines.Add(line);
            }
            process.Kill();
        }
        return lines;
    }

    // Splits the console into grids (31 rows) and steps (roll, heading, column, row, separator).
    private static List<string[]> Blocks(List<string> lines) {
        var blocks = new List<string[]>();
        for (int i = 0; i < lines.Count; i += blocks[blocks.Count - 1].Length) {
            blocks.Add(lines.Skip(i).Take(lines[i] == Wall ? 31 : 5).ToArray());
        }
        return blocks;
    }

    // Rows 1, 29, 30 and 31 are all wall; the others have a wall of two cells at each end.
    private static void AssertMaze(string[] grid) {
        Assert.Equal(31, grid.Length);
        for (int row = 1; row <= 31; row++) {
            Assert.Matches(row == 1 || row >= 29 ? "^1{31}$" : "^1{4,31}$", grid[row - 1]);
        }
    }

    [Fact]
    public void PrintsTheMazeGrid() {
        AssertMaze(Run(lines => lines.Count == 31).ToArray());
    }

    [Fact]
    public void TheTurtleEitherMovesOneOpenCellAheadOrTurns() {
        List<string[]> steps = Blocks(Run(lines => lines.Count == 31 + 5 * 25)).Skip(1).ToList();
        Assert.Equal(25, steps.Count);
        Assert.Equal("0", steps[0][1]);
        Assert.Equal(new[] { "down", steps[0][2], steps[0][3] }, steps[1].Skip(1).Take(3));
        for (int k = 1; k < steps.Count; k++) {
            Assert.InRange(int.Parse(steps[k - 1][0]), 1, 15);
            Assert.Equal(new string('=', 20), steps[k - 1][4]);
            if (k == 1) {
                continue;
            }
            int before = Array.IndexOf(Headings, steps[k - 1][1]), after = Array.IndexOf(Headings, steps[k][1]);
            int column = int.Parse(steps[k][2]), row = int.Parse(steps[k][3]);
            int dx = column - int.Parse(steps[k - 1][2]), dy = row - int.Parse(steps[k - 1][3]);
            if (dx == 0 && dy == 0) {
                Assert.True(before >= 0 && after >= 0 && (after - before + 4) % 2 == 1, $"step {k} neither moves nor turns");
            } else {
                Assert.Equal(before, after);
                Assert.Equal((new[] { 0, 1, 0, -1 }[before], new[] { -1, 0, 1, 0 }[before]), (dx, dy));
                Assert.InRange(int.Parse(steps[k - 1][0]), 3, 15);
                Assert.False(new[] { 1, 29, 30, 31 }.Contains(row) || new[] { 0, 1, 29, 30 }.Contains(column));
            }
        }
    }

    [Fact]
    public void PressingTheLeftButtonBuildsANewMazeAndStartsANewWalk() {
        Process presses = null;
        int last = 0;
        List<string[]> blocks = Blocks(Run(lines => {
            if (presses == null && lines.Count == 31 + 5 * 3) {
                // With no window manager the window stands near the screen's top-left corner.
                presses = Process.Start("xdotool", "mousemove 640 400" + string.Concat(Enumerable.Repeat(" mousedown 1 sleep 0.2 mouseup 1 sleep 0.2", 20)));
            }
            if (presses == null || !presses.HasExited) {
                return false;
            }
            List<string[]> read = Blocks(lines);
            last = read.FindLastIndex(block => block[0] == Wall);
            return last > 0 && read.Count > last + 1 && read[last + 1].Length == 5;
        }));
        Assert.True(last > 3, "no new grid after the press");
        AssertMaze(blocks[last]);
        Assert.Equal("0", blocks[last + 1][1]);
        // Each walk, the first and one after each press, starts inside the border: columns and rows 2 to 28.
        List<string[]> starts = blocks.Where(block => block.Length == 5 && block[1] == "0").ToList();
        Assert.True(starts.Count > 10, $"only {starts.Count} walks");
        Assert.All(starts, start => Assert.True(new[] { start[2], start[3] }.All(cell => int.Parse(cell) >= 2 && int.Parse(cell) <= 28), $"a walk starts at {start[2]}, {start[3]}"));
    }
}
