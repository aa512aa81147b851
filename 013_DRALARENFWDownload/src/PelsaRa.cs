/// <summary>
/// Serialized form of MDC_Pelsara.xml: &lt;PelsaRa&gt;&lt;network&gt;&lt;ip_address&gt;, the
/// instrument address downloaded to the instrument when the IP settings change.
/// </summary>
public class PelsaRa
{
    public PelsaRaNetwork network;
}

public class PelsaRaNetwork
{
    public string ip_address;
}
