/*
 * Statistic choices for high-score filtering; DistanceInCompletedGame is zero and so the default.
 */
namespace HighScoreHelper
{
	public enum eFilter
	{
		DistanceInCompletedGame,
		AverageDistanceInCompletedGames,
		CellsInCompletedGames,
		CompletedGame,
		TotalMinionsCollectedofCollectedGames,
		TotalItemsCollectedOfCompleteGames
	}
}
