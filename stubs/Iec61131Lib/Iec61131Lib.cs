// Stand-in for System.Iec61131Lib, the IEC 61131-3 standard library of the ProConOS eCLR runtime,
// which can't be had here: only what FillingLineProgram uses, written from how it calls it.
// TIME is System.Int32 milliseconds; the timers read the system's millisecond clock.
namespace System.Iec61131Lib {
  public class PROGRAM : Attribute {
  }

  public class FUNCTION_BLOCK : Attribute {
  }

  // Q is TRUE for the one call in which CLK has gone from FALSE to TRUE.
  public struct R_TRIG {
    public System.Boolean CLK;
    public System.Boolean Q;
    private System.Boolean M;

    public void __Init() {
      this = default;
    }

    public void __Process() {
      Q = CLK & !M;
      M = CLK;
    }
  }

  // On-delay: Q is TRUE once IN has stayed TRUE for PT, FALSE as soon as IN is FALSE.
  public struct TON {
    /// <summary>
    /// Unlike the IEC 61131-3 TON and TOF, which also give ET (elapsed time), these stubs have no
    /// ET output.
    /// </summary>
    public System.Boolean IN;
    public System.Int32 PT;
    public System.Boolean Q;
    private System.Boolean M;
    private System.Int64 start;

    public void __Init() {
      this = default;
    }

    public void __Process() {
      if (IN & !M) {
        start = Environment.TickCount64;
      }
      M = IN;
      Q = IN & Environment.TickCount64 - start >= PT;
    }
  }

  // Off-delay: Q is TRUE while IN is TRUE and for PT after IN falls.
  public struct TOF {
    public System.Boolean IN;
    public System.Int32 PT;
    public System.Boolean Q;
    private System.Boolean M;
    private System.Int64 start;

    public void __Init() {
      this = default;
    }

    public void __Process() {
      if (!IN & M) {
        start = Environment.TickCount64;
      }
      M = IN;
      Q = IN | Q & Environment.TickCount64 - start < PT;
    }
  }
}
