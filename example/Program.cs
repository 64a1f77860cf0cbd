/*
 * Runs a small web API for books on top of the TestMaker framework, keeping every book in one
 * singleton List<Book> that both BookHandlers and BooksController receive. Listing and creating go
 * through MediatR to BookHandlers. Reading one book by id goes straight to the list. Requests
 * found in the example assembly are checked by FluentValidation validators such as
 * CreateBookValidator. Exceptions thrown by handlers or actions reach GlobalExceptionFilter, which
 * turns them into failed BaseResponse bodies; the tests map a missing resource to 404, a duplicate
 * to 409 and a validation failure to 422.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using TestMaker.Framework.Configuration;
using TestMaker.Framework.Exceptions;
using TestMaker.Framework.Extensions;
using TestMaker.Framework.Filters;
using TestMaker.Framework.Web;

namespace TestMaker.Framework.Example;

public static class Program
{
    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.AddControllers(options => options.Filters.Add<GlobalExceptionFilter>())
            .AddJsonOptions(options => options.JsonSerializerOptions.Converters.Add(new JsonStringEnumConverter()));
        // Handlers are found in the assembly of BooksController, so BookHandlers is registered
        // from here.
        builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblyContaining<BooksController>());
        // Per ValidationBehaviorTests, a request that fails a validator throws ValidationException
        // before its handler runs.
        builder.Services.AddFluentValidation(new[] { typeof(BooksController).Assembly });
        // The options are bound once, at registration, from the Paging section. If MaxTake is
        // absent it stays 0, and the Math.Min in the list handler then passes 0 as the take to
        // Paginate.
        builder.Services.AddSingleton(builder.Services.GetOptions<PagingOptions>("Paging"));
        // This one instance is the whole store, shared by the handler and the controller for the
        // life of the process.
        builder.Services.AddSingleton<List<Book>>();

        var app = builder.Build();
        app.MapControllers();
        app.Run();
    }
}

public class PagingOptions
{
    public int MaxTake { get; set; }
}

public enum Genre
{
    [Display(Name = "Science fiction")] SciFi,
    [Display(Name = "Classic novel")] Classic
}

public record Author(string Name);

public record Book(int Id, string Title, Author Author, Genre Genre)
{
    /// <summary>
    /// Comes from the Display Name on the enum member, so SciFi gives "Science fiction". A member
    /// with no Display Name gives an empty string.
    /// </summary>
    public string GenreName => Genre.GetDescription();
}

public class ListBooks : IPagedRequest, IRequest<BasePagedResponse<Book>>
{
    public int Skip { get; set; }
    /// <summary>
    /// Defaults to 10 when the query omits it; the handler also caps it at PagingOptions.MaxTake.
    /// </summary>
    public int Take { get; set; } = 10;
    /// <summary>
    /// An empty Sort leaves the list in insertion order. A dotted path such as author.name is
    /// matched without regard to case.
    /// </summary>
    public string Sort { get; set; } = "";
    public string Order { get; set; } = "";
}

public record CreateBook(string Title, string Author, Genre Genre) : IRequest;

public class CreateBookValidator : AbstractValidator<CreateBook>
{
    public CreateBookValidator()
    {
        RuleFor(x => x.Title).NotEmpty();
        RuleFor(x => x.Author).NotEmpty();
    }
}

public class BookHandlers : IRequestHandler<ListBooks, BasePagedResponse<Book>>, IRequestHandler<CreateBook>
{
    private readonly List<Book> _books;
    private readonly PagingOptions _paging;

    public BookHandlers(List<Book> books, PagingOptions paging)
    {
        _books = books;
        _paging = paging;
    }

    public Task<BasePagedResponse<Book>> Handle(ListBooks request, CancellationToken cancellationToken)
    {
        // Sorting happens before paging so a page is cut from the sorted sequence. count is the
        // total before Skip and Take: Skip 3, Take 4 over 10 books gives books 4 to 7 and count
        // 10.
        var page = _books.AsQueryable()
            .Sort(request.Sort, request.Order)
            .Paginate(request.Skip, Math.Min(request.Take, _paging.MaxTake), out var count);
        return Task.FromResult(new BasePagedResponse<Book> { Data = page.ToList(), Count = count });
    }

    public Task Handle(CreateBook request, CancellationToken cancellationToken)
    {
        // The title comparison is an exact, case-sensitive string match; a duplicate becomes a 409
        // Conflict through the exception filter.
        if (_books.Any(b => b.Title == request.Title))
            throw new ResourceAlreadyExistsException($"A book titled '{request.Title}' already exists");

        // The id is one more than the current count, so with two books the new one gets id 3.
        _books.Add(new Book(_books.Count + 1, request.Title, new Author(request.Author), request.Genre));
        return Task.CompletedTask;
    }
}

[Route("books")]
public class BooksController : ControllerBase
{
    private readonly IMediator _mediator;
    private readonly List<Book> _books;

    public BooksController(IMediator mediator, List<Book> books)
    {
        _mediator = mediator;
        _books = books;
    }

    [HttpGet]
    public Task<BasePagedResponse<Book>> List([FromQuery] ListBooks query)
    {
        return _mediator.Send(query);
    }

    [HttpGet("{id:int}")]
    public BaseResponse<Book> Get(int id)
    {
        // A missing id throws ResourceNotFoundException, which the filter answers with 404 "Not
        // Found".
        var book = _books.FirstOrDefault(b => b.Id == id)
                   ?? throw new ResourceNotFoundException($"Book {id} was not found");
        return new BaseResponse<Book> { Data = book };
    }

    [HttpPost]
    public async Task<BaseResponse> Create([FromBody] CreateBook command)
    {
        await _mediator.Send(command);
        // Reached only when validation and the handler both succeed, because either failure throws
        // out of Send first.
        return BaseResponse.Success();
    }
}
