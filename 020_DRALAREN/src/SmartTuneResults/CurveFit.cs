/*
 * Names the curve-fit choices a result can carry, including no fit.
 */
namespace SmartTuneResults
{
  public enum CurveFit
  {
    None,
    Liniar,
    QuarticFit,
  }
}
