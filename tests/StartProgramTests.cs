/*
 * Runs the example program's entry point on three typed commands, two of them with a mistyped
 * number, and captures what it prints to check that play carries on.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class StartProgramTests
{
    // 打错的数字只打出命令的用法, 开始程序接着读下一条
    [Fact]
    public void MistypedNumberShowsTheCommandsAndPlayGoesOn()
    {
        Play.Folder();
        TextWriter console = Console.Out;
        StringWriter screen = new StringWriter();
        Console.SetOut(screen);
        Console.SetIn(new StringReader("wait x\nstick 1 y\nwait 2.2\n"));
        try
        {
            Assembly.Load("example").EntryPoint.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            // Restored in finally so that an entry point that throws does not leave later tests
            // writing into screen.
            Console.SetOut(console);
        }
        string[] lines = screen.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, Array.FindAll(lines, l => l.StartsWith("commands:")).Length);
        Assert.Contains("== Start", lines);
    }
}
