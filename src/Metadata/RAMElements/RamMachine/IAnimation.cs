/*
 * Declares the calls a machine run makes on the animation layer: preparing animation for an
 * instruction or a copy step, refreshing controls afterwards, scrolling program lines and tape
 * fields into view.
 */
namespace RamMachine.Metadata.RAMElements.RamMachine
{
    using global::RamMachine.Metadata.RAMElements.Instruction;

    /// <summary>
    /// Interface for an animation manager.
    /// </summary>
    public interface IAnimation
    {
        void SetAnimationManager(RAMInstructionBase instruction);

        void SetCopyInstructionManager();

        void UpdateControlsAfterCopyInstruction();

        void EnsureProgramLineIsVisible(int programLineIndex);

        void EnsureCurrentInputTapeFieldIsVisible();

        void EnsureCurrentOutputTapeFieldIsVisible();

        /// <summary>
        /// Read-only, so callers can check for a running animation but not start or stop one here.
        /// </summary>
        bool IsAnimationRunning { get; }
    }
}
