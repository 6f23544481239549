using System.Collections.Generic;

/// <summary>
/// Ends the match whose id is kept in urlParams[0] with its summary.
/// </summary>
public class EndMatchRequest : _u.ServerRequest<MatchResponse.Data>
{
	public override string Endpoint	=> _u.Server.game + "match/" + urlParams[0];

	public EndMatchRequest (string matchId, byte[] _postData, Dictionary<string, string> headers) : base (_postData, new string[]{matchId}, headers) {}
}
