namespace DetectorControlPanel.Communication
{
  using DetectorControlPanel.Protocol;

  /// <summary>
  /// Интерфейс по общению с прибором
  /// </summary>
  internal interface IDetectorCommunication
  {
    /// <summary>
    /// Добавляет команду на исполнение
    /// </summary>
    /// <param name="command">команда</param>
    void AddCommand(Request command);

    /// <summary>
    /// Добавить запрос "на регулярное исполнение"
    /// </summary>
    /// <remarks>Если запрос был добавлен, но его уже нет в очереди - 
    /// добавиться в конец очереди</remarks>
    void AddRegularRequest(Request request);

    /// <summary>
    /// Удалить запрос из очереди "по кругу"
    /// </summary>
    /// <param name="commandId">идентификатор команды</param>
    void RemoveRegularRequest(byte commandId);
  }
}
