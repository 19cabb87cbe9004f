// Stand-in for the GameAnalytics SDK: src/ only names its namespace in using lines.
namespace GameAnalyticsSDK { }
