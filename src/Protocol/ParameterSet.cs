/*
 * Collects parameter values keyed by DetectorParameterId, which a set-parameters request reads
 * back with TryGetParameter.
 */
using System.Collections.Generic;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Protocol
{
  internal class ParameterSet
  {
    public ParameterSet()
    {
      m_parametersToBeSet = new Dictionary<DetectorParameterId, int>();
    }

    public void SetParameter(DetectorParameterId parameterId, int parameterValue)
    {
      // Dictionary.Add throws ArgumentException if the same parameter is set twice.
      m_parametersToBeSet.Add(parameterId, parameterValue);
    }

    public bool TryGetParameter(DetectorParameterId key, out int parameterValue)
    {
      // Returns false, with the value set to 0, for a parameter that was never set.
      return m_parametersToBeSet.TryGetValue(key, out parameterValue);
    }

    private readonly Dictionary<DetectorParameterId, int> m_parametersToBeSet;
  }
}
