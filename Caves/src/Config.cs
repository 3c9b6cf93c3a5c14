/*
 * Scene singleton holding the target server and server version set in the Inspector. Awake
 * registers it and requests 60 frames per second, and CavesKey picks one of two game identifiers
 * by server.
 */
using UnityEngine;

public class CONFIG : MonoBehaviour
{
  [SerializeField]
  private Server _server;

  [SerializeField]
  private int _serverVersion;

  public int ServerVersion
  {
    get { return _serverVersion; }
  }

  private static CONFIG _config;

  public void Awake()
  {
    _config = this;

    Application.targetFrameRate = 60;
  }

  public static CONFIG I { get { return _config; } }

  public Server Server { get { return _server; } }

  public string CavesKey
  {
    get
    {
      return (this.Server == Server.Staging) ? "STAGING_GAME_ID_PLACEHOLDER" : "PRODUCTION_GAME_ID_PLACEHOLDER";
    }
  }
}
