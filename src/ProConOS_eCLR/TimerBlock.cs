namespace ProConOS_eCLR {
  // The global structure _R (ST: "deklareras i timer-block"), read through ResGlobalVars.__R.
  public struct TimerBlock {
    public System.Int32 TIMER_A_OFO;
    /// <summary>
    /// Milliseconds, like every TIME here; the drain test sets 200.
    /// </summary>
    public System.Int32 tDrainTime;
  }
}
