using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
    /// <summary>
    /// Define a delegate to filter hosts with
    /// </summary>
    public delegate List<ServerEndpoint> GameServerEndpointFilterDelegate(List<ServerEndpoint> endpoints);

    /// <summary>
    /// Defines the basic qucik connect methods used for processing simple user registration and login. 
    /// These methods are simple to use and will result in a feature complete authentication and authorization process 
    /// that will work on all platforms including the most simple mobile and in browser games.
    /// </summary>
	public abstract class QuickConnect
	{
        /// <summary>
        /// Uses your games quick connect method to authenticate a user in your game.
        /// The login mechanism will first make sure that there exists a user with the specified username and password 
        /// for the given game (must be registered) and return a authentication token back to the client.
        /// The client will then use this token to connect to the next available game server inside your games pool 
        /// and create or join a specified room. By using this method players will be connected to an arbitrary instance 
        /// of your game, so the simplest payers of the game can reference each other as well as cooperate to 
        /// solve task etc.
        /// </summary>
        /// <param name="gameId">The id of the current application as found on PlayerIO Game Fortress. This can be found as the first column in the list of games. This id is case-sensitive.</param>
        /// <param name="usernameOrEmail">The username or email that the player used to register his account. </param>
        /// <param name="password">The password that the player specified on registration.</param>
        /// <param name="playerInsightSegments">An optional array of PlayerInsight segments (user tags) that the player should be identified as part of when the connection is established. If used, this will set the players segments for the whole connection.</param>
        /// <param name="successCallback">The method thats is called when a callback is recived with a connection object or a playerio error.</param>
        /// <param name="errorCallback">The method thats is called when a callback is recived with a connection object or a playerio error.</param>
        public abstract void SimpleConnect(String gameId, String usernameOrEmail, String password, String[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Uses the specified account information to register a new player account. This method only allow you to create user
        /// accounts that log in using the users password. Optionally it can also be specified if the player wants to provide 
        /// a email address or turn on captaha password by providing one. This will enable the server to mitigate services 
        /// like spam or abuse from robots. Any other key value info passed in the extraData parameter. For location data 
        /// the keys "city", "region" and "country" can be specified.
        /// </summary>
        /// <param name="gameId">The id of the current application as found on PlayerIO Game Fortress. This can be found as the first column in the list of games. This id is case-sensitive.</param>
        /// <param name="username">The username that the player would like to register.</param>
        /// <param name="password">The password that the player would like to use.</param>
        /// <param name="email">Optional email address that should be stored with the user account.</param>
        /// <param name="captchaKey">Optional key for the captcha that the user has answered.</param>
        /// <param name="captchaValue">Optional value for the captcha answer.</param>
        /// <param name="extraData">Optional set of additional data that should be stored with the player's user account. Possible data should could include: 
        /// facebook_id,
        /// twitter_id,
        /// aim,
        /// msn,
        /// sex,
        /// age,
        /// country,
        /// region,
        /// city,
        /// how_found_us</param>
        /// <param name="partnerId">Optional lookup of affiliate.</param>
        /// <param name="playerInsightSegments">An optional array of PlayerInsight segments (user tags) that the player should be identified as part of when the connection is established. If used, 
        /// this will set the players segments for the whole connection.</param>
        /// <param name="successCallback">The method thats is called when a callback is recived with a connection object or a playerio error.</param>
        /// <param name="errorCallback">The method thats is called when a callback is recived with a connection object or a playerio error.</param>
        public abstract void SimpleRegister(String gameId, String username, String password, String email, String captchaKey, String captchaValue, Dictionary<String, String> extraData, String partnerId, String[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIORegistrationError> errorCallback);
		
	}
}
