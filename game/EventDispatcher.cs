/**
 * Classe utilizada para diferentes tipos de eventos com multiplos
 * argumentos variadicos, evitando crias novas classes
 * para cada caso.
 */
public class EventDispatcher<TEvent>
{	
	/**
	 * Handler utilizado
	 */
	public delegate void BasicHandler(TEvent ev, params object[] args);
	
	/**
	 * Lista de ouvintes do evento
	 */
	public BasicHandler listeners;
	
	/**
	 * Adiciona um handler.
	 */
	public void AddListener(BasicHandler p_handler)
	{
		// Adding the same handler twice makes it run twice per dispatch.
		listeners += p_handler; 
	}
	
	/**
	 * Dispara um evento pra todos os listeners
	 */
	public void Dispatch(TEvent ev, params object[] args)
	{
		// The delegate is null until a listener is added. A handler that throws stops the ones
		// after it.
		if(listeners != null) listeners(ev, args);
	}
}
