using UnityEngine;
using com.branevia.events;

public class CCBasePlayer : MonoBehaviour 
{
	//Propriedades
	[HideInInspector]
	public new CharacterController controller;
	[HideInInspector]
	public new Transform transform;
	[HideInInspector]
	public new GameObject gameObject;
	
	//Usado para movimento de plataforma
	[HideInInspector]
	public Transform activeGround;
	
	//Declaração das variaveis públicas
	public float gravity; 
	public float jumpPower; 
	public float height;
	public float radius;
	[HideInInspector]
	public Vector3 movement;
	
	//Movimento no eixo X e Z
	[HideInInspector]
	public Vector3 groundMovement
	{
		get
		{
			return new Vector3(movement.x, 0f, movement.z);
		}
		
		set
		{
			movement.x = value.x;
			movement.z = value.z;
		}
	}
	
	//Posição da cabeça
	public Vector3 head
	{
		get
		{
			return transform.position + Vector3.up * height;
		}
		
		set
		{
			transform.position = value - Vector3.up * height;
		}
	}
	
	//Edição da velocidade
	public Vector3 velocity
	{
		get
		{
			return (nextPosition - lastPosition)/Time.deltaTime;
		}
		
		set 
		{ 
		}
	}
	
	//Edição a variavel que diz se está em movimento
	public bool isMoving
	{
		get
		{
			return (groundMovement != Vector3.zero);
		}
		
		set
		{
			if (!value)
				groundMovement = Vector3.zero;
		}
	}
	
	//Edição da variavel que diz se está no chão ou não
	private bool _isGrounded; 
	public bool isGrounded 
	{
		get
		{
			return _isGrounded;
		}
		
		set
		{
		}
	}
	
	//Diz se está caindo e tocou no chão
	public bool hitGround
	{
		get
		{
			return movement.y < 0f && (controller.collisionFlags & CollisionFlags.Below) != 0;
		}
		
		set
		{
		}
	}
	
	//Edição da variavel que diz se está estático (Para pausar o personagem, altera o character controller)
	private bool _isKinematic; 
	public bool isKinematic
	{
		get
		{
			return _isKinematic;
		}
	
		set
		{
			_isKinematic = value;
			
			if (value)
			movement = Vector3.zero;
		}
	}
	
	//Inicializações
	public virtual void Start()
	{
		gameObject = base.gameObject;
		transform = this.gameObject.transform;
		
		//Inicializa as variaveis para movimento de chão
		activeGround = null;
		
		//Inicializa as variaveis de rigidbody e colisor
		if ((controller = (CharacterController)gameObject.GetComponent(typeof(CharacterController))) == false) 
		{
			controller = (CharacterController)gameObject.AddComponent(typeof(CharacterController));
			controller.height = height;
			controller.center = new Vector3(0f, height * 0.5f, 0f);
		}
	}
	
	//Variaveis temporárias
	private Vector3 lastPosition;
	private Vector3 nextPosition;
	[HideInInspector]public bool oldGroundState;
	public bool movingPlatformSupport = false;
	private RaycastHit movingPlatformHit;
	private Vector3 inAirDirection;
	private Vector3 currentGlobalPosition;
	private Vector3 currentLocalPosition;
	private Vector3 platformCompensation;
	private Vector3 currentDirection;
	private Vector3 actualMovement;
	
	//Atura a física quando em "slow motion", e calcula movimento e gravidade do jogo
	public virtual void Update()
	{	
		if (isKinematic == true) 
		{
			return;
		}
		
		//Gravidade
		ApplyGravity();		
		
		//Movel Support
		platformCompensation = Vector3.zero;
		if(movingPlatformSupport == true)
		{
			if (activeGround != null) 
			{
				platformCompensation = activeGround.TransformPoint(currentLocalPosition) - currentGlobalPosition;
			}
			
			activeGround = null;
		}
		
		currentDirection = movement;
		
		//Calculo de suporte a gravidade e movimento no ar
		if (!isGrounded) 
		{
			if (isMoving == true) 
			{
				currentDirection = movement;
				inAirDirection = movement;
			}else 
			{
				currentDirection = inAirDirection;
				inAirDirection *= 0.95f;
			}
			
			if (oldGroundState != _isGrounded && movement.y < 0f) 
			{
				movement.y = 0f;
			}
		}
		
		actualMovement.x = currentDirection.x;
		actualMovement.y = movement.y;
		actualMovement.z = currentDirection.z;
		
		lastPosition = transform.position;
		
		//Móvel suport
		controller.Move((actualMovement * Time.deltaTime + platformCompensation) * ((ActionEngine.instance.isPaused)?(0):(1)));
		
		nextPosition = transform.position;
		
		//Grounded support
		if(movingPlatformSupport == true)
		{
			if ((controller.collisionFlags & CollisionFlags.Below) != 0 && Physics.Raycast(transform.position + transform.up * 1.5f, -transform.up, out movingPlatformHit, 1.6f)) 
			{
				activeGround = movingPlatformHit.transform;
			}
			
			if(activeGround != null)
			{
				currentGlobalPosition = transform.position;
				currentLocalPosition = activeGround.InverseTransformPoint(transform.position);
			}
		}
		oldGroundState = _isGrounded;
 		_isGrounded = controller.isGrounded;
	}

	private void ApplyGravity()
	{
		if (!isGrounded) 
		{
			movement.y += gravity * Time.deltaTime;
		}
	}
	
	//Define o movimento no eixo X e Z
	public virtual void Move(Vector3 p_movement)
	{
		movement.x = p_movement.x;
		movement.z = p_movement.z;
	}
		
	//Faz o personagem pular
	public void Jump()
	{
		inAirDirection.x = movement.x;
		inAirDirection.z = movement.z;
		
		movement.y = Mathf.Sqrt(2f * jumpPower * Mathf.Abs(gravity));
	}
}
