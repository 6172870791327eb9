/*
 * Builds a random 31 by 31 grid of wall cells, draws it in the graphics window and prints it to
 * the text window. It then walks the turtle at random through the open cells until the left mouse
 * button is pressed, and a press starts over with a fresh grid. All state lives in static
 * Primitive fields shared by the phases. The first pass fills grid, the drawing pass reads it, and
 * the walk reads it again to test the cell ahead. The walk keeps its own column, row and heading
 * name, and places the turtle only by MoveTo to computed cell centers.
 */
using Microsoft.SmallBasic.Library;

internal sealed class _SmallBasicProgram {
    private static Primitive size;
    private static Primitive drawdistance;
    private static Primitive origin;
    private static Primitive a;
    private static Primitive grid;
    private static Primitive column;
    /// <summary>
    /// Heading name for the walk. It holds 0 until the first step, then one of "up", "down", "left"
    /// or "right".
    /// </summary>
    private static Primitive angle;
    private static Primitive turtlex;
    private static Primitive turtley;
    private static Primitive @false;
    private static Primitive @true;
    private static Primitive roll;
    private static Primitive vals;

    internal static void _Main() {
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
        while (true) {
            GraphicsWindow.Width = 1280;
            GraphicsWindow.Height = 720;
            size = 30;
            drawdistance = 20;
            // The maze origin is stored under keys "x" and "y", so it is 50 pixels right of and below
            // the window's top-left corner.
            origin = Primitive.SetArrayValue(50, origin, "x");
            origin = Primitive.SetArrayValue(50, origin, "y");
            // a is shared: it is the row counter in the two grid passes and the step timer in the
            // walk.
            a = 0;
            grid = 0;
            column = 0;
            // a is incremented before use, so rows 1 to 31 are filled; column runs 0 to 30. The grid
            // is indexed grid[row][column].
            while (Primitive.ConvertToBoolean(a <= size)) {
                a = a + 1;
                column = 0;
                while (Primitive.ConvertToBoolean(column <= size)) {
                    // With size 30, rows 1, 29, 30 and 31 and columns 0, 1, 29 and 30 are always
                    // walls, which makes a border two cells thick. Any other cell becomes a wall
                    // with chance 1 in 3 and is otherwise left unset, so grid stores walls only.
                    if (Primitive.ConvertToBoolean(a <= 1) || Primitive.ConvertToBoolean(a >= size - 1) || Primitive.ConvertToBoolean(column <= 1) || Primitive.ConvertToBoolean(column >= size - 1)) {
                        // SetArrayValue returns the updated array, so the column is set in a copy
                        // of row a, and that row is then stored back into grid under a.
                        grid = Primitive.SetArrayValue(Primitive.SetArrayValue(1, Primitive.GetArrayValue(grid, a), column), grid, a);
                    } else if (Primitive.ConvertToBoolean(Math.GetRandomNumber(3) == 1)) {
                        grid = Primitive.SetArrayValue(Primitive.SetArrayValue(1, Primitive.GetArrayValue(grid, a), column), grid, a);
                    }
                    column = column + 1;
                }
            }
            GraphicsWindow.BrushColor = "white";
            // Paints a 600 by 600 white square from (50, 50) as the maze background.
            GraphicsWindow.FillRectangle(Primitive.GetArrayValue(origin, "x"), Primitive.GetArrayValue(origin, "y"), size * drawdistance, size * drawdistance);
            a = 0;
            while (Primitive.ConvertToBoolean(a <= size)) {
                a = a + 1;
                column = 0;
                while (Primitive.ConvertToBoolean(column <= size)) {
                    // Column 30 is the last in a row, so it ends the printed line.
                    if (Primitive.ConvertToBoolean(column == size)) {
                        TextWindow.WriteLine(Primitive.GetArrayValue(Primitive.GetArrayValue(grid, a), column));
                    } else {
                        TextWindow.Write(Primitive.GetArrayValue(Primitive.GetArrayValue(grid, a), column));
                    }
                    if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(Primitive.GetArrayValue(grid, a), column) == 1)) {
                        GraphicsWindow.BrushColor = "blue";
                        // Each wall is a 20 by 20 square centered on its cell. For row 1, column 0
                        // the left edge is 50 + 0 - 10 = 40 and the top is 50 + 20 - 10 = 60.
                        GraphicsWindow.FillRectangle(Primitive.GetArrayValue(origin, "x") + column * drawdistance - drawdistance / 2, Primitive.GetArrayValue(origin, "y") + a * drawdistance - drawdistance / 2, drawdistance, drawdistance);
                        GraphicsWindow.PenColor = "white";
                        GraphicsWindow.DrawRectangle(Primitive.GetArrayValue(origin, "x") + column * drawdistance - drawdistance / 2, Primitive.GetArrayValue(origin, "y") + a * drawdistance - drawdistance / 2, drawdistance, drawdistance);
                    }
                    column = column + 1;
                }
            }
            angle = 0;
            // GetRandomNumber returns 1 to size - 3, so the start column and row are 2 to 28, inside the
            // border.
            turtlex = 1 + Math.GetRandomNumber(size - 3);
            turtley = 1 + Math.GetRandomNumber(size - 3);
            // Places the turtle on its cell center. For example, column 2 gives x = 50 + 2 * 20 =
            // 90.
            Turtle.X = Primitive.GetArrayValue(origin, "x") + turtlex * drawdistance;
            Turtle.Y = Primitive.GetArrayValue(origin, "y") + turtley * drawdistance;
            Turtle.Speed = 7;
            Turtle.Show();
            @false = "false";
            @true = "true";
            roll = Math.GetRandomNumber(3);
            // Green is the colour for the lines the turtle's moves draw.
            GraphicsWindow.PenColor = "green";
            vals = 15;
            a = 0;
            bool restart = false;
            // The walk takes one step only when a is 0 and then counts a up to 999, so each step
            // is followed by 999 empty passes as a delay. The reset below keeps a under 1000,
            // which means this loop ends only through the mouse check.
            while (Primitive.ConvertToBoolean(a < 1000)) {
                // The mouse is polled on every pass, not only on step passes, so a click restarts
                // without waiting for the next step.
                if (Primitive.ConvertToBoolean(Mouse.IsLeftButtonDown)) {
                    restart = true;
                    break;
                }
                if (Primitive.ConvertToBoolean(a == 0)) {
                    // roll is 1 to 15. On an open cell, 1 turns one way, 2 turns the other way, and 3
                    // to 15 move forward, so 13 of 15 steps are moves.
                    roll = Math.GetRandomNumber(vals);
                    // Each step logs the roll, the heading, the column and the row, followed by a
                    // separator line.
                    TextWindow.WriteLine(roll);
                    TextWindow.WriteLine(angle);
                    TextWindow.WriteLine(turtlex);
                    TextWindow.WriteLine(turtley);
                    if (Primitive.ConvertToBoolean(angle == "up")) {
                        // grid is indexed [row][column], so the cell above is row turtley - 1 in
                        // column turtlex.
                        if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(Primitive.GetArrayValue(grid, turtley - 1), turtlex) == 1)) {
                            // vals / 1.25 is 12, so a blocked turtle turns right for a roll of 1 to
                            // 12 and left for 13 to 15.
                            if (Primitive.ConvertToBoolean(roll <= vals / 1.25)) {
                                angle = "right";
                                // Across all four headings, TurnRight always pairs with the next
                                // heading clockwise (up, right, down, left) and TurnLeft with the
                                // next one counterclockwise. This keeps angle matching the
                                // turtle's turns.
                                Turtle.TurnRight();
                            } else {
                                angle = "left";
                                Turtle.TurnLeft();
                            }
                        } else if (Primitive.ConvertToBoolean(roll == 1)) {
                            angle = "right";
                            Turtle.TurnRight();
                        } else if (Primitive.ConvertToBoolean(roll == 2)) {
                            angle = "left";
                            Turtle.TurnLeft();
                        } else {
                            // The turtle moves only into cells whose value is not 1. Every cell in
                            // rows 1 and 29 and columns 1 and 29 is a wall, so from a start of 2
                            // to 28 the turtle stays within rows and columns 2 to 28.
                            turtley = turtley - 1;
                            Turtle.MoveTo(Primitive.GetArrayValue(origin, "x") + turtlex * drawdistance, Primitive.GetArrayValue(origin, "y") + turtley * drawdistance);
                        }
                    } else if (Primitive.ConvertToBoolean(angle == "down")) {
                        if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(Primitive.GetArrayValue(grid, turtley + 1), turtlex) == 1)) {
                            // On the other headings a blocked turtle uses roll <= 2 instead, so it
                            // turns the second way for a roll of 3 to 15.
                            if (Primitive.ConvertToBoolean(roll <= 2)) {
                                angle = "left";
                                Turtle.TurnRight();
                            } else {
                                angle = "right";
                                Turtle.TurnLeft();
                            }
                        } else if (Primitive.ConvertToBoolean(roll == 1)) {
                            angle = "left";
                            Turtle.TurnRight();
                        } else if (Primitive.ConvertToBoolean(roll == 2)) {
                            angle = "right";
                            Turtle.TurnLeft();
                        } else {
                            turtley = turtley + 1;
                            Turtle.MoveTo(Primitive.GetArrayValue(origin, "x") + turtlex * drawdistance, Primitive.GetArrayValue(origin, "y") + turtley * drawdistance);
                        }
                    } else if (Primitive.ConvertToBoolean(angle == "left")) {
                        if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(Primitive.GetArrayValue(grid, turtley), turtlex - 1) == 1)) {
                            if (Primitive.ConvertToBoolean(roll <= 2)) {
                                angle = "up";
                                Turtle.TurnRight();
                            } else {
                                angle = "down";
                                Turtle.TurnLeft();
                            }
                        } else if (Primitive.ConvertToBoolean(roll == 1)) {
                            angle = "up";
                            Turtle.TurnRight();
                        } else if (Primitive.ConvertToBoolean(roll == 2)) {
                            angle = "down";
                            Turtle.TurnLeft();
                        } else {
                            turtlex = turtlex - 1;
                            Turtle.MoveTo(Primitive.GetArrayValue(origin, "x") + turtlex * drawdistance, Primitive.GetArrayValue(origin, "y") + turtley * drawdistance);
                        }
                    } else if (Primitive.ConvertToBoolean(angle == "right")) {
                        if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(Primitive.GetArrayValue(grid, turtley), turtlex + 1) == 1)) {
                            if (Primitive.ConvertToBoolean(roll <= 2)) {
                                angle = "down";
                                Turtle.TurnRight();
                            } else {
                                angle = "up";
                                Turtle.TurnLeft();
                            }
                        } else if (Primitive.ConvertToBoolean(roll == 1)) {
                            angle = "down";
                            Turtle.TurnRight();
                        } else if (Primitive.ConvertToBoolean(roll == 2)) {
                            angle = "up";
                            Turtle.TurnLeft();
                        } else {
                            turtlex = turtlex + 1;
                            Turtle.MoveTo(Primitive.GetArrayValue(origin, "x") + turtlex * drawdistance, Primitive.GetArrayValue(origin, "y") + turtley * drawdistance);
                        }
                    } else {
                        // Reached only on the first step, while angle is still 0. That step sets
                        // the heading name without turning or moving the turtle.
                        angle = "down";
                    }
                    TextWindow.WriteLine("====================");
                }
                a = a + 1;
                // Wraps the timer so that the next pass, with a equal to 0, takes a step.
                if (Primitive.ConvertToBoolean(a > 999)) {
                    a = 0;
                }
            }
            // restart is set only by the mouse check. A click returns to the top, which resets
            // grid to 0 and so drops the old walls before refilling it.
            if (restart) {
                continue;
            }
            break;
        }
        // Waits for a key if the text window is showing, then ends the Small Basic program.
        TextWindow.PauseIfVisible();
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
    }
}
