/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace RamMachine.Resources.Waves
{
   internal class WavesAnchor
   {
   }
}
