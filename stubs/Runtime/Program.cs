// Stand-in for the ProConOS eCLR runtime, which can't be had here: it creates STYRNINGAR (FillingLineProgram),
// calls __Init() once and __Process() once a task cycle, and lets standard input set the globals in place of
// the I/O and the engineering tool. A line is NAME=VALUE, _R.NAME=VALUE or "wait MS" (cycling every 10 ms);
// one cycle runs after each line, and every ResGlobalVars field that a cycle changes is printed.
using System;
using System.Reflection;
using ProConOS_eCLR;

namespace Runtime {
  public static unsafe class Program {
    static FillingLineProgram program = new FillingLineProgram();
    static FieldInfo[] globals = typeof(ResGlobalVars).GetFields();

    public static void Main() {
      program.__Init();
      String line;
      while ((line = Console.ReadLine()) != null) {
        String[] parts = line.Trim().Split('=', 2);
        if (parts.Length == 2) {
          Set(parts[0].Trim(), parts[1].Trim());
        }
        else if (parts[0].StartsWith("wait ") && System.Int32.TryParse(parts[0].Substring(5), out System.Int32 ms)) {
          for (System.Int64 end = Environment.TickCount64 + ms; Environment.TickCount64 < end; ) {
            Cycle();
            System.Threading.Thread.Sleep(10);
          }
        }
        else if (parts[0] != "") {
          Console.WriteLine("unknown line: " + line);
        }
        Cycle();
      }
    }

    static void Set(String name, String text) {
      Object target = null;
      FieldInfo field = typeof(ResGlobalVars).GetField(name);
      if (name.StartsWith("_R.")) {
        target = *ResGlobalVars.__R;
        field = typeof(TimerBlock).GetField(name.Substring(3));
      }
      else if (field == null) {
        target = program;
        field = typeof(FillingLineProgram).GetField(name);
      }
      if (field == null) {
        Console.WriteLine("unknown name: " + name);
      }
      else if (field.FieldType == typeof(System.Int32) && System.Int32.TryParse(text, out System.Int32 time)) {
        field.SetValue(target, time);
      }
      else if (field.FieldType == typeof(System.Boolean) && (text == "TRUE" || text == "1" || text == "FALSE" || text == "0")) {
        field.SetValue(target, text == "TRUE" || text == "1");
      }
      else {
        Console.WriteLine("bad value for " + name + ": " + text);
      }
      if (target is TimerBlock) {
        *ResGlobalVars.__R = (TimerBlock)target;
      }
    }

    static void Cycle() {
      Object[] before = Array.ConvertAll(globals, f => f.GetValue(null));
      program.__Process();
      for (System.Int32 i = 0; i < globals.Length; i++) {
        Object now = globals[i].GetValue(null);
        if (!globals[i].FieldType.IsPointer && !now.Equals(before[i])) {
          Console.WriteLine(globals[i].Name + "=" + (now is System.Boolean b ? (b ? "TRUE" : "FALSE") : now));
        }
      }
    }
  }
}
